// Stand-in for Unity's UnityEngine.LODGroup (engine runtime replacement, not the real engine; no level switching).
namespace UnityEngine
{
    public class LODGroup : Component
    {
        [SerializeField] private LODFadeMode _fadeMode;
        [SerializeField] private LOD[] _lods = new LOD[0];

        public LODFadeMode fadeMode
        {
            get { return _fadeMode; }
            set { _fadeMode = value; }
        }

        public LOD[] GetLODs()
        {
            return (LOD[])_lods.Clone();
        }

        public void SetLODs(LOD[] lods)
        {
            _lods = lods == null ? new LOD[0] : (LOD[])lods.Clone();
        }
    }
}
