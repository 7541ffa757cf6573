using Firebase.Auth;
using UnityEngine;

/// <summary>
/// The game's Firebase sign-in; _stateLogin is polled by the loading states.
/// </summary>
public class Firebase_Auth : MonoBehaviour
{
    public static Firebase_Auth Instance;

    [HideInInspector]
    public SocialController.StateLogin _stateLogin = SocialController.StateLogin.NONE;
    [HideInInspector]
    public string _userId;

    void Awake()
    {
        Instance = this;
        _stateLogin = SocialController.StateLogin.NONE;
    }

    /// <summary>Signs in with the Facebook access token: COMPLETE with the user id, or ERROR.</summary>
    public void Login(string accessToken)
    {
        _stateLogin = SocialController.StateLogin.LOGIN;
        FirebaseAuth.DefaultInstance.SignInWithCredential(accessToken, (user) =>
        {
            if (user == null)
            {
                _stateLogin = SocialController.StateLogin.ERROR;
                Firebase_Analytics.Analytics_Firebase_Authentication("Login_Error");
                return;
            }
            _userId = user.UserId;
            SaveGame._this.dataSaveDetail._Auth_ID = _userId;
            _stateLogin = SocialController.StateLogin.COMPLETE;
            Firebase_Analytics.Analytics_Firebase_Authentication("Login_Success");
        });
    }
}
