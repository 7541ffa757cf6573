using System.Collections;
using UnityEngine;

/// <summary>
/// Teleport effect played when a character is unlocked; the menu waits while it is doing.
/// </summary>
public class EffectTeleport : MonoBehaviour
{
    public static EffectTeleport _this;

    public GameObject _effect;
    public float _timeEffect = 1.5f;

    private bool _isEffectDoing;

    private void Awake()
    {
        _this = this;
        _isEffectDoing = false;
        _effect.SetActive(false);
    }

    public void StartEffect(int charIndex)
    {
        _isEffectDoing = true;
        StartCoroutine(PlayEffect());
    }

    IEnumerator PlayEffect()
    {
        _effect.SetActive(true);
        yield return new WaitForSeconds(_timeEffect);
        _effect.SetActive(false);
        _isEffectDoing = false;
    }

    public bool IsEffectDoing()
    {
        return _isEffectDoing;
    }
}
