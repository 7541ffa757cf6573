// Stand-in for DOTween's hidden DG.Tweening.Core.DOTweenComponent, which advances every tween each frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public class DOTweenComponent : MonoBehaviour
    {
        private static DOTweenComponent _instance;
        private readonly List<Tween> _tweens = new List<Tween>();
        private bool _timeScaleIndependent;

        internal static void Add(Tween tween)
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                _instance = go.AddComponent<DOTweenComponent>();
                DontDestroyOnLoad(go);
                DOTweenSettings settings = Resources.Load<DOTweenSettings>("DOTweenSettings");
                _instance._timeScaleIndependent = settings != null && settings.defaultTimeScaleIndependent;
            }
            tween._isIndependentUpdate = _instance._timeScaleIndependent;
            _instance._tweens.Add(tween);
        }

        private void Update()
        {
            List<Tween> tweens = new List<Tween>(_tweens);
            for (int i = 0; i < tweens.Count; i++)
            {
                if (!tweens[i]._done)
                {
                    tweens[i].Step();
                }
            }
            _tweens.RemoveAll(t => t._done);
        }
    }
}
