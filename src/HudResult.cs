using UnityEngine;

/// <summary>
/// Result screen shown at the end of a run.
/// </summary>
public class HudResult : MonoBehaviour
{
    public void StartResult()
    {
    }
}
