using UnityEngine;

/// <summary>
/// Teleport effect played when a character is unlocked; the menu waits while it is doing.
/// </summary>
public class EffectTeleport : MonoBehaviour
{
    public static EffectTeleport _this;

    private bool _isEffectDoing;

    private void Awake()
    {
        _this = this;
        _isEffectDoing = false;
    }

    public void StartEffect(int charIndex)
    {
    }

    public bool IsEffectDoing()
    {
        return _isEffectDoing;
    }
}
