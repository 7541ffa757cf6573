using UnityEngine;

/// <summary>
/// List of pet avatars on the pet page.
/// </summary>
public class AvatarPanel : MonoBehaviour
{
    public AvatarInterface[] _listAvatar;

    public void ReloadListAVavatar()
    {
    }
}
