using UnityEngine;

/// <summary>
/// Hit effect played on the character each time a pickup is taken.
/// </summary>
public class CoinHitCharacter : MonoBehaviour
{
    public static CoinHitCharacter Instace;

    void Awake()
    {
        Instace = this;
    }

    public void AddHitCoin()
    {
        CoinPool._this.Play(MainCharacter._this._transform.position + Vector3.up);
    }
}
