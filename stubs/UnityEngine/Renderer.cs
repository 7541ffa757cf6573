// Stand-in for Unity's UnityEngine.Renderer (engine runtime replacement, not the real engine; nothing is drawn).
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] private Material[] _materials = new Material[0];
        [SerializeField] private ShadowCastingMode _shadowCastingMode = ShadowCastingMode.On;
        [SerializeField] private bool _receiveShadows = true;
        [SerializeField] private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        public Material sharedMaterial
        {
            get { return _materials != null && _materials.Length > 0 ? _materials[0] : null; }
            set
            {
                if (_materials == null || _materials.Length == 0)
                    _materials = new Material[1];
                _materials[0] = value;
            }
        }

        /// <summary>
        /// Returns the shared material itself, where Unity first gives the renderer its own copy.
        /// </summary>
        public Material material
        {
            get { return sharedMaterial; }
            set { sharedMaterial = value; }
        }

        public ShadowCastingMode shadowCastingMode
        {
            get { return _shadowCastingMode; }
            set { _shadowCastingMode = value; }
        }

        public bool receiveShadows
        {
            get { return _receiveShadows; }
            set { _receiveShadows = value; }
        }

        public virtual Bounds bounds
        {
            // A zero-size box at the position, not the drawn mesh's world bounds as in Unity.
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }
}
