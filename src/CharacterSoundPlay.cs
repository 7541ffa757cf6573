/*
 * Plays one-shot sound effects from four assigned audio sources through a shared PlaySound, which
 * skips playing while _isSoundOn is false or the source is unassigned. The flag starts true and
 * SetSoundStatus sets it. Awake stores the instance in _this so other code can reach it.
 */
using UnityEngine;

/// <summary>
/// Sound effects of the buttons and the pickups; silent while sound is off.
/// </summary>
public class CharacterSoundPlay : MonoBehaviour
{
    public static CharacterSoundPlay _this;

    public AudioSource _soundButton;
    public AudioSource _soundScore;
    public AudioSource _soundCollectStar;
    public AudioSource _soundCoinPickup;
    [HideInInspector]
    public bool _isSoundOn = true;

    void Awake()
    {
        _this = this;
    }

    public void SetSoundStatus(bool isOn)
    {
        _isSoundOn = isOn;
    }

    public void PlaySoundButton()
    {
        PlaySound(_soundButton);
    }

    public void PlaySoundScore()
    {
        PlaySound(_soundScore);
    }

    public void PlaySoundCollectStar()
    {
        PlaySound(_soundCollectStar);
    }

    public void PlaySoundCoinPickup()
    {
        PlaySound(_soundCoinPickup);
    }

    void PlaySound(AudioSource source)
    {
        if (_isSoundOn && source != null)
        {
            source.Play();
        }
    }
}
