using UnityEngine;

/// <summary>
/// Friend challenge panel shown in a run.
/// </summary>
public class HudFriendChallenge : MonoBehaviour
{
}
