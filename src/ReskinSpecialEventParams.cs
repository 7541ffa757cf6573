using UnityEngine;

/// <summary>
/// Reskin data of a special event: its art, the environment particle and the name prefixes of the
/// event variants inside the track models.
/// </summary>
[CreateAssetMenu]
public class ReskinSpecialEventParams : ScriptableObject
{
    public SPECIAL_EVENT specialEventType;
    public Sprite eventBackground;
    public Sprite eventTitle;
    public ParticleSystem _particleEnviroment;
    public string[] _eventPrefix = new string[0];
    public bool ShouldShowDialogOffer;
}
