using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Friend list kept on the device (friends.json in the persistent data path), loaded at start.
/// </summary>
public class LocalFriendList : MonoBehaviour
{
    public static LocalFriendList Instance;
    public const string FILE_NAME = "friends.json";

    public List<UserInfo> _listFriend = new List<UserInfo>();

    void Awake()
    {
        Instance = this;
    }

    public void Load()
    {
        _listFriend = new List<UserInfo>();
        string path = Path.Combine(Application.persistentDataPath, FILE_NAME);
        if (!File.Exists(path))
        {
            return;
        }
        List<UserInfo> list = JsonConvert.DeserializeObject<List<UserInfo>>(File.ReadAllText(path));
        if (list != null)
        {
            _listFriend = list;
        }
        Debug.Log("LocalFriendList loaded " + _listFriend.Count + " friends");
    }

    /// <summary>Adds the friend, or refreshes the one with the same Facebook id, and saves the list.</summary>
    public void AddFriend(UserInfo info)
    {
        UserInfo known = _listFriend.Find(f => f._FB_ID == info._FB_ID);
        if (known == null)
        {
            _listFriend.Add(info);
        }
        else
        {
            known._Name = info._Name;
            known._AvatarURL = info._AvatarURL;
        }
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(Path.Combine(Application.persistentDataPath, FILE_NAME), JsonConvert.SerializeObject(_listFriend));
    }
}
