// Stand-in for Unity's UnityEngine.Rendering.ShadowCastingMode (engine runtime replacement, not the real engine).
namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off,
        On
    }
}
