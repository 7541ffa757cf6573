// Stand-in for Unity's UnityEngine.UI.Button (engine runtime replacement, not the real engine).
namespace UnityEngine.UI
{
    public class Button : Selectable
    {
    }
}
