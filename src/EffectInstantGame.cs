using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Short notices shown during a run (daily challenge, friend challenge, special event).
/// </summary>
public class EffectInstantGame : MonoBehaviour
{
    public static EffectInstantGame Instance;

    public enum TypeEffectInstant
    {
        _DailyChallenge,
    }

    private List<TypeEffectInstant> _listEffect = new List<TypeEffectInstant>();

    private void Awake()
    {
        Instance = this;
    }

    public bool HasEffect(TypeEffectInstant type)
    {
        return _listEffect.Contains(type);
    }

    public void AddDailyChallenge(int questIndex, bool playNow)
    {
    }

    public void AddFriendChallenge(bool playNow)
    {
    }

    public void AddSpecialEvent(int maxRoad, bool playNow)
    {
    }

    public void FakeOut(bool fake)
    {
    }

    public void FakeIn(bool fake)
    {
    }
}
