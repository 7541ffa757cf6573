// Stand-in for DOTween's hidden DG.Tweening.Core.DOTweenComponent, which advances every tween each frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public class DOTweenComponent : MonoBehaviour
    {
        private static DOTweenComponent _instance;
        private readonly List<StandInTween> _tweens = new List<StandInTween>();
        private bool _timeScaleIndependent;

        internal static void Add(StandInTween tween)
        {
            if (_instance == null)
            {
                Hidden.Get(ref _instance, "[DOTween]");
                DOTweenSettings settings = Resources.Load<DOTweenSettings>("DOTweenSettings");
                _instance._timeScaleIndependent = settings != null && settings.defaultTimeScaleIndependent;
            }
            tween.Unscaled = _instance._timeScaleIndependent;
            _instance._tweens.Add(tween);
        }

        private void Update()
        {
            StandInTween.StepAll(_tweens);
        }
    }
}
