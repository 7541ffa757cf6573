// Stand-in for the Firebase SDK's main-thread dispatcher (and the Facebook SDK's hidden game object): answers arrive on a later frame, Firebase's only while the network is reachable.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Firebase
{
    public class FirebaseGameObject : MonoBehaviour
    {
        private static FirebaseGameObject _instance, _facebook;
        private readonly List<Action> _answers = new List<Action>();
        private bool _online;

        internal static void Later(bool online, Action answer)
        {
            FirebaseGameObject dispatcher = online ? Hidden.Get(ref _instance, "FirebaseApp") : Hidden.Get(ref _facebook, "Facebook");
            dispatcher._online = online;
            dispatcher._answers.Add(answer);
        }

        private void Update()
        {
            if (_online && Application.internetReachability == NetworkReachability.NotReachable)
            {
                return;
            }
            List<Action> answers = new List<Action>(_answers);
            _answers.Clear();
            foreach (Action answer in answers)
            {
                try
                {
                    answer();
                }
                catch (Exception e)
                {
                    Debug.LogError(name + " callback: " + e);
                }
            }
        }
    }
}
