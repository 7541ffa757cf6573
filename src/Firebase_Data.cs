using UnityEngine;

/// <summary>
/// The game's Firebase database access: the player's record and the friends' records.
/// </summary>
public class Firebase_Data : MonoBehaviour
{
    public enum StateInfo
    {
        NONE,
        NO_RECOD,
        SUCCESS
    }

    public static Firebase_Data Instance;

    [HideInInspector]
    public StateInfo _stateLoadMe = StateInfo.NONE;

    void Awake()
    {
        Instance = this;
        _stateLoadMe = StateInfo.NONE;
    }

    public void CheckCreateUser(UserInfo info)
    {
    }

    public void GetFriend()
    {
    }

    public void StopLoadFreind()
    {
    }

    public void GetMyInfo(string userId)
    {
    }
}
