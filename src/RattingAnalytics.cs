using Firebase.Database;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Sends the player's rating and review to the database, one entry per player under "ratting".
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
        string json = JsonConvert.SerializeObject(new { auth_id = authId, fb_id = fbId, star = stars, review = review });
        FirebaseDatabase.DefaultInstance.GetReference("ratting").Child(string.IsNullOrEmpty(authId) ? "guest" : authId).SetRawJsonValue(json);
    }
}
