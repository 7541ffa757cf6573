using System.Collections;
using System.Collections.Generic;
using Firebase.Database;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The game's Firebase database access: the player's record (users/&lt;user id&gt;, found from the
/// Facebook id through facebook/&lt;fb id&gt;) and the friends' records.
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

    Coroutine _loadFriend;

    void Awake()
    {
        Instance = this;
        _stateLoadMe = StateInfo.NONE;
    }

    /// <summary>Reads the player's record (NO_RECOD when there is none), then writes it from the login.</summary>
    public void CheckCreateUser(UserInfo info)
    {
        string userId = Firebase_Auth.Instance._userId;
        GetMyInfo(userId);
        Users().Child(userId).SetRawJsonValue(JsonConvert.SerializeObject(info));
        FacebookIds().Child(info._FB_ID).SetRawJsonValue(JsonConvert.SerializeObject(userId));
    }

    /// <summary>Adds to the local friend list, one a frame, the Facebook friends who have a record.</summary>
    public void GetFriend()
    {
        StopLoadFreind();
        _loadFriend = StartCoroutine(LoadFriend());
    }

    IEnumerator LoadFriend()
    {
        foreach (UserInfo friend in new List<UserInfo>(FBController.Instance.FriendInfo()))
        {
            string userId = Read<string>(FacebookIds().Child(friend._FB_ID));
            UserInfo info = userId == null ? null : Read<UserInfo>(Users().Child(userId));
            if (info != null)
            {
                LocalFriendList.Instance.AddFriend(info);
            }
            yield return null;
        }
        _loadFriend = null;
    }

    public void StopLoadFreind()
    {
        if (_loadFriend != null)
        {
            StopCoroutine(_loadFriend);
            _loadFriend = null;
        }
    }

    public UserInfo GetMyInfo(string userId)
    {
        UserInfo info = Read<UserInfo>(Users().Child(userId));
        _stateLoadMe = info == null ? StateInfo.NO_RECOD : StateInfo.SUCCESS;
        Firebase_Analytics.Analytics_Firebase_Database_GetME(_stateLoadMe.ToString());
        return info;
    }

    static DatabaseReference Users()
    {
        return FirebaseDatabase.DefaultInstance.GetReference("users");
    }

    static DatabaseReference FacebookIds()
    {
        return FirebaseDatabase.DefaultInstance.GetReference("facebook");
    }

    static T Read<T>(DatabaseReference reference)
    {
        string json = reference.GetRawJsonValue();
        return json == null ? default(T) : JsonConvert.DeserializeObject<T>(json);
    }
}
