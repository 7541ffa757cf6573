using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Short notices shown one after the other during a run (daily challenge, friend challenge,
/// special event); hidden while the run is paused.
/// </summary>
public class EffectInstantGame : MonoBehaviour
{
    public static EffectInstantGame Instance;

    public enum TypeEffectInstant
    {
        _DailyChallenge,
        _FriendChallenge,
        _SpecialEvent,
    }

    public CanvasGroup _canvasGroup;
    public Text _text;
    public float _timeShow = 3f;

    private List<TypeEffectInstant> _listEffect = new List<TypeEffectInstant>();
    private List<string> _listText = new List<string>();
    private Coroutine _coroutine;

    private void Awake()
    {
        Instance = this;
        _canvasGroup.alpha = 0f;
    }

    public bool HasEffect(TypeEffectInstant type)
    {
        return _listEffect.Contains(type);
    }

    /// <summary>Announces the day's challenge while it is open.</summary>
    public void AddDailyChallenge(int questIndex, bool playNow)
    {
        DailyQuest daily = SaveGame._this.dataSaveDetail.dailyQuest;
        if (daily.QuestState == DailyQuest.QuestStates.New)
        {
            Add(TypeEffectInstant._DailyChallenge, "Daily Challenge " + (questIndex + 1) + ": run " + daily.GetTarget() + " m", playNow);
        }
    }

    /// <summary>Challenges one of the player's friends, with its panel, when there are friends.</summary>
    public void AddFriendChallenge(bool playNow)
    {
        if (LocalFriendList.Instance._listFriend.Count > 0)
        {
            Add(TypeEffectInstant._FriendChallenge, "Friend Challenge!", playNow);
            if (HudController.Instance._hudFriendChallenge == null)
            {
                HudController.Instance.LoadFriendChallenge(0f);
            }
        }
    }

    public void AddSpecialEvent(int maxRoad, bool playNow)
    {
        Add(TypeEffectInstant._SpecialEvent, "Treasure Hunt: reach road " + maxRoad, playNow);
    }

    private void Add(TypeEffectInstant type, string text, bool playNow)
    {
        _listEffect.Add(type);
        _listText.Add(text);
        if (playNow && _coroutine == null)
        {
            _coroutine = StartCoroutine(PlayEffect());
        }
    }

    /// <summary>Each notice fades in, stays _timeShow seconds of run time, and fades out.</summary>
    private IEnumerator PlayEffect()
    {
        while (_listEffect.Count > 0)
        {
            _text.text = _listText[0];
            _canvasGroup.DOFade(1f, 0.3f);
            yield return new WaitForSeconds(_timeShow);
            _canvasGroup.DOFade(0f, 0.3f);
            yield return new WaitForSeconds(0.3f);
            _listEffect.RemoveAt(0);
            _listText.RemoveAt(0);
        }
        _coroutine = null;
    }

    /// <summary>Hides the notice, at once when instant.</summary>
    public void FakeOut(bool instant)
    {
        if (instant)
        {
            _canvasGroup.alpha = 0f;
        }
        else
        {
            _canvasGroup.DOFade(0f, 0.3f);
        }
    }

    /// <summary>Shows again the notice being played, if any.</summary>
    public void FakeIn(bool instant)
    {
        if (_coroutine == null)
        {
            return;
        }
        if (instant)
        {
            _canvasGroup.alpha = 1f;
        }
        else
        {
            _canvasGroup.DOFade(1f, 0.3f);
        }
    }
}
