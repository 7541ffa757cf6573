// Stand-in for the Facebook SDK's hidden game object, which delivers login and Graph answers on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public class FacebookGameObject : MonoBehaviour
    {
        private static FacebookGameObject _instance;
        private readonly List<Action> _answers = new List<Action>();

        internal static void Later(Action answer)
        {
            Hidden.Get(ref _instance, "UnityFacebookSDKPlugin")._answers.Add(answer);
        }

        private void Update()
        {
            List<Action> answers = new List<Action>(_answers);
            _answers.Clear();
            for (int i = 0; i < answers.Count; i++)
            {
                try
                {
                    answers[i]();
                }
                catch (Exception e)
                {
                    Debug.LogError("Facebook callback: " + e);
                }
            }
        }
    }
}
