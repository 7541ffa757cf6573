// Stand-in for Unity's UnityEngine.UI.MaskableGraphic (engine runtime replacement, not the real engine).
namespace UnityEngine.UI
{
    public class MaskableGraphic : Graphic
    {
    }
}
