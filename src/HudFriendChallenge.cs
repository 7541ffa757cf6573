using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Friend challenge panel shown in a run: names one of the player's friends to beat.
/// </summary>
public class HudFriendChallenge : MonoBehaviour
{
    public Text _text;

    private void Start()
    {
        List<UserInfo> friends = LocalFriendList.Instance._listFriend;
        UserInfo friend = friends[Random.Range(0, friends.Count)];
        HudController.Instance._friendID = friend._FB_ID;
        _text.text = "Beat " + friend._Name + "!";
    }
}
