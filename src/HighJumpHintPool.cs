using UnityEngine;

/// <summary>
/// Pool of high-jump hint markers kept as children of this object; a free hint is an inactive child.
/// </summary>
public class HighJumpHintPool : MonoBehaviour
{
    public static HighJumpHintPool _this;

    void Awake()
    {
        _this = this;
    }

    public void Init()
    {
        foreach (Transform hint in transform)
        {
            hint.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// A free hint marker, or null when every one is placed on the road.
    /// </summary>
    public GameObject GetHint()
    {
        foreach (Transform hint in transform)
        {
            if (!hint.gameObject.activeSelf)
            {
                return hint.gameObject;
            }
        }
        return null;
    }
}
