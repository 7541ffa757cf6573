// Stand-in for Unity's UnityEngine.UI.LayoutElement (engine runtime replacement, not the real engine; no layout pass).
namespace UnityEngine.UI
{
    public class LayoutElement : MonoBehaviour
    {
    }
}
