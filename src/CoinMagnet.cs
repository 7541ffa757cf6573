/*
 * Switches a box collider on or off through SetCoinMagnet.
 */
using UnityEngine;

public class CoinMagnet : MonoBehaviour
{

    public BoxCollider _boxCollider;

    public void SetCoinMagnet(bool val)
    {
        _boxCollider.enabled = val;
    }
}
