// Stand-in for SRF's SRMonoBehaviour and SRMonoBehaviourEx (SRDebugger's base behaviours), not the real package.
using UnityEngine;

namespace SRF
{
    public abstract class SRMonoBehaviour : MonoBehaviour
    {
        public GameObject CachedGameObject
        {
            get { return gameObject; }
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
