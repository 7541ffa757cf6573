using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Top-run page inside the settings screen: the list of friends, and one friend's page.
/// </summary>
public class HudTopRun : MonoBehaviour
{
    public static HudTopRun Instance;

    public enum Tag
    {
        List,
        Friend,
        NONE,
    }

    public GameObject[] _listPage;
    public Text _txtList;
    public Text _txtFriend;

    private Tag _prevTag = Tag.NONE;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public void InitIn()
    {
        List<string> names = LocalFriendList.Instance._listFriend.ConvertAll(f => f._Name);
        _txtList.text = string.Join("\n", names);
        SwitchTag(Tag.List, false);
    }

    public void OnButtonFriend(int index)
    {
        CharacterSoundPlay._this.PlaySoundButton();
        _txtFriend.text = LocalFriendList.Instance._listFriend[index]._Name;
        SwitchTag(Tag.Friend, true);
    }

    public Tag GetPrevTag()
    {
        return _prevTag;
    }

    /// <summary>Back from a friend leads to the list; back from the list leaves the top runs.</summary>
    public void SwitchTag(Tag tag, bool playEffect)
    {
        _prevTag = tag == Tag.List ? Tag.NONE : Tag.List;
        Pine.Util.StaticFunction.ShowOnly(_listPage, (int)tag);
    }
}
