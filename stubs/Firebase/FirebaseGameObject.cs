// Stand-in for the Firebase SDK's main-thread dispatcher: answers arrive on a later frame, and only while the network is reachable.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Firebase
{
    public class FirebaseGameObject : MonoBehaviour
    {
        private static FirebaseGameObject _instance;
        private readonly List<Action> _answers = new List<Action>();

        internal static void Later(Action answer)
        {
            Hidden.Get(ref _instance, "FirebaseApp")._answers.Add(answer);
        }

        private void Update()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                return;
            }
            List<Action> answers = new List<Action>(_answers);
            _answers.Clear();
            foreach (Action answer in answers)
            {
                answer();
            }
        }
    }
}
