// Stand-in for Unity's UnityEngine.MonoBehaviour (engine runtime replacement, not the real engine).
using System.Collections;

namespace UnityEngine
{
    /// A script: gets the lifecycle messages, runs coroutines and Invoke.
    public class MonoBehaviour : Behaviour
    {
        internal bool _registered, _awake, _onEnabled, _started;
        // Reference fields the prefab sets to null: left empty, as Unity keeps them, not filled by the scene stand-in.
        internal System.Collections.Generic.HashSet<string> _keepNull;

        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine); }

        public void StopCoroutine(Coroutine routine) { Coroutine.Stop(routine); }

        public void StopAllCoroutines() { Coroutine.StopAll(this); }

        public void Invoke(string methodName, float time) { Runtime.AddInvoke(this, methodName, time); }
    }
}
