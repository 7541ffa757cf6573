// Stand-in for SRF's SRMonoBehaviour and SRMonoBehaviourEx (SRDebugger's base behaviours), not the real package.
using UnityEngine;

namespace SRF
{
    public abstract class SRMonoBehaviour : MonoBehaviour
    {
        private GameObject _cachedGameObject;
        private Transform _cachedTransform;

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

        public Transform CachedTransform
        {
            get
            {
                if (_cachedTransform == null)
                {
                    _cachedTransform = transform;
                }
                return _cachedTransform;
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
