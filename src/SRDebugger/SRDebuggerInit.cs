using SRF;
using UnityEngine;

namespace SRDebugger {
    /// <summary>
    /// Initializes the debugger.
    /// </summary>
    [AddComponentMenu("SRDebugger Init")]
    public class SRDebuggerInit : SRMonoBehaviourEx {

        protected override void Awake() {
            base.Awake();

            // When the debugger is disabled, no services start, but Start still destroys this
            // object.
            if (!Settings.Instance.IsEnabled) {
                return;
            }

			SRDebug.Init();
        }

        // Start is called just before any of the Update methods is called the first time.
        protected override void Start() {
            // This runs after Awake, so Init has already run. Destroy removes the whole game
            // object, including anything else attached to it.
            base.Start();

            // Destroy self, as the initialization is done.
            Destroy(CachedGameObject);
        }
    }
}
