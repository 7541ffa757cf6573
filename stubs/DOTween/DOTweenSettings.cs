// Stand-in for DOTween's DG.Tweening.Core.DOTweenSettings: the project's DOTween settings asset, read from Resources/DOTweenSettings.
using UnityEngine;

namespace DG.Tweening.Core
{
    public class DOTweenSettings : ScriptableObject
    {
        public bool defaultTimeScaleIndependent;
    }
}
