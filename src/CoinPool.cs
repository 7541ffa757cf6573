using UnityEngine;

/// <summary>
/// Pool of coin effects kept as children of this object; a free coin is an inactive child.
/// </summary>
public class CoinPool : MonoBehaviour
{
    public static CoinPool _this;

    void Awake()
    {
        _this = this;
    }

    public void Init()
    {
        foreach (Transform coin in transform)
        {
            coin.gameObject.SetActive(false);
        }
    }
}
