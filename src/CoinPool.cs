using System.Collections;
using UnityEngine;

/// <summary>
/// Pool of coin effects kept as children of this object; a free coin is an inactive child.
/// </summary>
public class CoinPool : MonoBehaviour
{
    public static CoinPool _this;
    public float _timeShow = 0.5f;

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

    /// <summary>
    /// Shows a free coin at position for _timeShow seconds; none when all are showing.
    /// </summary>
    public void Play(Vector3 position)
    {
        foreach (Transform coin in transform)
        {
            if (!coin.gameObject.activeSelf)
            {
                coin.position = position;
                coin.gameObject.SetActive(true);
                StartCoroutine(Release(coin.gameObject));
                return;
            }
        }
    }

    IEnumerator Release(GameObject coin)
    {
        yield return new WaitForSeconds(_timeShow);
        coin.SetActive(false);
    }
}
