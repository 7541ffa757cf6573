/// <summary>
/// One social profile: the player or a friend.
/// </summary>
[System.Serializable]
public class UserInfo
{
    public string _Name;
    public string _FB_ID;
    public string _AvatarURL;
}
