using UnityEngine;

/// <summary>
/// Sends the player's rating and review.
/// </summary>
public class RattingAnalytics : MonoBehaviour
{
    public static RattingAnalytics instance;

    void Awake()
    {
        instance = this;
    }

    public void SendRattingAnalytics(string authId, string fbId, string stars, string review)
    {
        Debug.Log("Ratting: " + authId + " " + fbId + " " + stars + " " + review);
    }
}
