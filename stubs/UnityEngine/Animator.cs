// Stand-in for Unity's UnityEngine.Animator (engine runtime replacement, not the real engine): holds parameters, animates nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [System.NonSerialized] private Dictionary<string, object> _parameters = new Dictionary<string, object>();

        public float speed { get; set; } = 1f;

        public void Play(string stateName, int layer = -1)
        {
        }

        public void SetTrigger(string name)
        {
            _parameters[name] = true;
        }

        public void ResetTrigger(string name)
        {
            _parameters[name] = false;
        }

        public void SetBool(string name, bool value)
        {
            _parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            object value;
            return _parameters.TryGetValue(name, out value) && value is bool && (bool)value;
        }

        public void SetFloat(string name, float value)
        {
            _parameters[name] = value;
        }

        public float GetFloat(string name)
        {
            object value;
            return _parameters.TryGetValue(name, out value) && value is float ? (float)value : 0f;
        }

        public void SetInteger(string name, int value)
        {
            _parameters[name] = value;
        }

        public int GetInteger(string name)
        {
            object value;
            return _parameters.TryGetValue(name, out value) && value is int ? (int)value : 0;
        }
    }
}
