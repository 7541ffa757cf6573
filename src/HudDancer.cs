using UnityEngine;

/// <summary>
/// Dancer page: the character shown in the shop, its skins and their star price.
/// </summary>
public class HudDancer : MonoBehaviour
{
    public static HudDancer Instance;

    public enum Tag
    {
        NONE,
    }

    [HideInInspector]
    public bool canSwipe;
    [HideInInspector]
    public int _skinChoose;
    [HideInInspector]
    public int _price;

    private int _indexChar;
    private Tag _prevTag = Tag.NONE;

    private void Awake()
    {
        Instance = this;
        canSwipe = true;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public int GetIndexCharByShop()
    {
        return _indexChar;
    }

    public void ReLoadCharacter(int indexChar, int skin)
    {
        _indexChar = indexChar;
        _skinChoose = skin;
    }

    public Tag GetPrevTag()
    {
        return _prevTag;
    }

    public void SwitchTag(Tag tag, bool playEffect)
    {
    }
}
