// Stand-in for Unity's UnityEngine.LOD and LODFadeMode (engine runtime replacement, not the real engine).
namespace UnityEngine
{
    public struct LOD
    {
        public float screenRelativeTransitionHeight;
        public Renderer[] renderers;

        public LOD(float screenRelativeTransitionHeight, Renderer[] renderers)
        {
            this.screenRelativeTransitionHeight = screenRelativeTransitionHeight;
            this.renderers = renderers;
        }
    }

    public enum LODFadeMode
    {
        None,
        CrossFade
    }
}
