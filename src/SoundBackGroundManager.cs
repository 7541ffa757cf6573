/*
 * Switches between two music sources by stopping one and playing the other, and keeps the music
 * on/off setting in _isMusicOn so that a source started later gets the right mute state.
 */
using UnityEngine;

/// <summary>
/// Background music: one source for the main menu, one for the run; muted while music is off.
/// </summary>
public class SoundBackGroundManager : MonoBehaviour
{
    public static SoundBackGroundManager _this;

    public AudioSource _musicMainMenu;
    public AudioSource _musicGamePlay;
    [HideInInspector]
    public bool _isMusicOn = true;
    [HideInInspector]
    public bool _isGamePlay;

    void Awake()
    {
        _this = this;
    }

    /// <summary>
    /// Mutes rather than stops, so the current track keeps its place; the null checks let either
    /// source be left unassigned.
    /// </summary>
    public void SetMusicStatus(bool isOn)
    {
        _isMusicOn = isOn;
        if (_musicMainMenu != null)
        {
            _musicMainMenu.mute = !isOn;
        }
        if (_musicGamePlay != null)
        {
            _musicGamePlay.mute = !isOn;
        }
    }

    public void SetBackgroundMusicMainMenu()
    {
        _isGamePlay = false;
        PlayMusic(_musicMainMenu, _musicGamePlay);
    }

    public void SetBackgroundMusicGamePlay()
    {
        _isGamePlay = true;
        PlayMusic(_musicGamePlay, _musicMainMenu);
    }

    void PlayMusic(AudioSource play, AudioSource stop)
    {
        if (stop != null)
        {
            stop.Stop();
        }
        if (play != null)
        {
            // Applies the stored setting before Play, so switching music while it is off starts
            // the new track muted.
            play.mute = !_isMusicOn;
            play.Play();
        }
    }
}
