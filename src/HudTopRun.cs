using UnityEngine;

/// <summary>
/// Top-run page inside the settings screen.
/// </summary>
public class HudTopRun : MonoBehaviour
{
    public static HudTopRun Instance;

    public enum Tag
    {
        NONE,
    }

    private Tag _prevTag = Tag.NONE;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public Tag GetPrevTag()
    {
        return _prevTag;
    }

    public void SwitchTag(Tag tag, bool playEffect)
    {
    }
}
