// Stand-in for SRF's SRMonoBehaviour and SRMonoBehaviourEx (SRDebugger's base behaviours), not the real package.
using UnityEngine;

namespace SRF
{
    public abstract class SRMonoBehaviour : MonoBehaviour
    {
        private GameObject _cachedGameObject;

        public GameObject CachedGameObject
        {
            get
            {
                if (_cachedGameObject == null)
                {
                    _cachedGameObject = gameObject;
                }
                return _cachedGameObject;
            }
        }
    }

    public abstract class SRMonoBehaviourEx : SRMonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void Start()
        {
        }
    }
}
