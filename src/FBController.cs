/*
 * Runs a Facebook login through the Facebook Unity SDK and loads the player's profile and friend
 * list into shared state. One instance survives scene loads. Initialize sets _stateLogin to LOGIN
 * and goes through SDK init to OnInitComplete, which starts a read-permission login or, if a
 * session already exists, goes straight to GetMe. GetMe asks for the profile and the friend list
 * together. Their callbacks fill SocialController.Instance._myInfo and _friendList and set
 * completion flags that callers poll through the IsComplete methods. Outcomes go to
 * Firebase_Analytics and into _stateLogin as CANCEL, ERROR or COMPLETE, and a call to Initialize
 * after COMPLETE does nothing.
 */
using Facebook.Unity;
using Firebase.Analytics;
using System.Collections.Generic;
using UnityEngine;

public class FBController : MonoBehaviour
{
  
    /// <summary>
    /// Set by the first Awake; any later copy destroys its own GameObject, so this always points at
    /// the instance kept across scenes.
    /// </summary>
    public static FBController Instance;
    /// <summary>
    /// Stays null until a profile response with a body arrives; it is then copied from the SDK's
    /// current token.
    /// </summary>
    private string Access_Token;

    public List<string> PERMISSIONS = new List<string> { "public_profile", "email", "user_friends" };
    /// <summary>
    /// The large picture asked for here is read back in GeMeInfo through picture.data.url.
    /// </summary>
    public string GET_ME = "/me?fields=name,id,picture.type(large)";
    public string GET_FRIEND = "me/friends?fields=id,name,picture.type(large)";
    /// <summary>
    /// Builds up across logins, because AddFriendList updates entries by id instead of adding them
    /// again.
    /// </summary>
    public List<UserInfo> _friendList;

    public SocialController.StateLogin _stateLogin;
    /// <summary>
    /// Initialize clears these three flags and the response callbacks set them, so true means a
    /// reply came back since the last Initialize.
    /// </summary>
    private bool _completeLoadMe;
    private bool _completeLoadFriend;
    private bool _completeLoadScore;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

            _friendList = new List<UserInfo>();
            _stateLogin = SocialController.StateLogin.NONE;
            _completeLoadMe = false;
            _completeLoadFriend = false;
            _completeLoadScore = false;
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    private void Start()
    {
        // A login asked for while this init is still under way goes on from here: the SDK ignores
        // the second init that Initialize makes.
        FB.Init(() =>
        {
            // Only continues the flow if Initialize has already set LOGIN; otherwise init just
            // finishes, and a later Initialize finds FB.IsInitialized true.
            if (_stateLogin == SocialController.StateLogin.LOGIN)
            {
                OnInitComplete();
            }
        }, OnHideUnity);
    }

    public string GetAccessToken()
    {
        return Access_Token;
    }

    public void Initialize()
    {
        Debug.Log(string.Format("<== Facebook ==> _stateLogin: {0}", _stateLogin));
        if (_stateLogin != SocialController.StateLogin.COMPLETE)
        {
            // Retry path: the state goes back to LOGIN and, if the SDK is ready, the login flow
            // starts again at once; if it is not ready, nothing starts here.
            if(_stateLogin == SocialController.StateLogin.CANCEL || _stateLogin == SocialController.StateLogin.ERROR)
            {
                _stateLogin = SocialController.StateLogin.LOGIN;
                if (FB.IsInitialized)
                {
                    OnInitComplete();
                }
            }
            else
            {
                Debug.Log(string.Format("<== Facebook ==> FB.IsInitialized: {0}", FB.IsInitialized));
                if (!FB.IsInitialized)
                {
                    // OnHideUnity is handed to the SDK here and in Start. While Start's init is
                    // still under way the SDK ignores this one, and Start's callback goes on.
                    FB.Init(OnInitComplete, OnHideUnity);
                }
                else
                {
                    // NONE here means a first call, so the full flow runs; any other state, such
                    // as LOGIN for a login already under way, only sends an activation event and
                    // starts no second login.
                    if (_stateLogin == SocialController.StateLogin.NONE)
                    {                        
                        OnInitComplete();
                    }
                    else
                    {
                        FB.ActivateApp();
                    }
                }
                // Assigned after the branches so the NONE check above still sees the earlier
                // state.
                _stateLogin = SocialController.StateLogin.LOGIN;
            }

            // Reset on every call except after COMPLETE, retries included, so pollers wait for the
            // new responses.
            _completeLoadMe = false;
            _completeLoadFriend = false;
            _completeLoadScore = false;
        }
    }

    private void OnInitComplete()
    {
        // Reached from both init callbacks and directly from Initialize; a failed init sets ERROR,
        // so the next Initialize takes the retry branch.
        if (FB.IsInitialized)
        {
            // Signal an app activation App Event
            FB.ActivateApp();
            Debug.Log("<== Facebook ==> Signal an app activation App Event");
        }
        else
        {
            Debug.Log("<== Facebook ==>  Failed to Initialize the Facebook SDK");
            _stateLogin = SocialController.StateLogin.ERROR;
            return;
        }

        Debug.Log(string.Format("<== Facebook ==> FB.IsLoggedIn: {0}", FB.IsLoggedIn));
        if (FB.IsLoggedIn)
        {
            GetMe();
        }
        else
        {
            LoginFB();
        }
    }

    private void OnHideUnity(bool isGameShown)
    {
        // The SDK passes false while its own UI covers the game; a timeScale of 0 stops
        // time-scaled updates until it passes true.
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }
    }

    private void LoginFB()
    {
        Debug.Log("<== Facebook ==> LogInWithReadPermissions");
        FB.LogInWithReadPermissions(PERMISSIONS, HandleResult);
    }

    void HandleResult(IResult result)
    {
        if (result == null)
        {
            // A null result leaves the state at LOGIN.
            return;
        }

        Debug.Log(string.Format("<== Facebook ==> HandleResult result: {0}", result));
        // Error is checked before Cancelled. A success with an empty RawResult changes nothing,
        // and no profile is fetched.
        if (!string.IsNullOrEmpty(result.Error))
        {
            _stateLogin = SocialController.StateLogin.ERROR;
            Firebase_Analytics.Analytics_Facebook("Login_Error");

            Debug.Log("<== Error ==>" + result.Error);
        }
        else if (result.Cancelled)
        {
            _stateLogin = SocialController.StateLogin.CANCEL;
            Firebase_Analytics.Analytics_Facebook("Login_Cancel");
        }
        else if (!string.IsNullOrEmpty(result.RawResult))
        {
            GetMe();
        }
    }

    private void GetMe()
    {
        // Logged even when this is reached from OnInitComplete with an existing session and no new
        // login.
        Firebase_Analytics.Analytics_Facebook("Login_Success");

        Firebase_Analytics.Analytics_Facebook("GetMe_Start");
        FB.API(
            GET_ME,
            HttpMethod.GET,
            GeMeInfo,
            null
        );
        
        // Sent straight after the profile request without waiting for it, so the two callbacks can
        // finish in either order, each setting only its own flag.
        GetFriendList();       
    }

    private void GeMeInfo(IGraphResult result)
    {
        // The parsing expects name, id and picture.data.url in the response; the SDK's parsed JSON
        // objects come back as Dictionary<string, object>, which is why the casts work.
        if (!string.IsNullOrEmpty(result.RawResult))
        {
            Access_Token = AccessToken.CurrentAccessToken.TokenString;
            SocialController.Instance._myInfo._Name = result.ResultDictionary["name"].ToString();
            SocialController.Instance._myInfo._FB_ID = result.ResultDictionary["id"].ToString();

            IDictionary<string, object> profilePictureObj = (Dictionary<string, object>)result.ResultDictionary["picture"];
            IDictionary<string, object> profilePictureData = (Dictionary<string, object>)(profilePictureObj["data"]);
            SocialController.Instance._myInfo._AvatarURL = profilePictureData["url"].ToString();

            Debug.Log("<== GeMeInfo ==> FB Get me: " + result.RawResult);
            Debug.Log("<== GeMeInfo ==> Access_Token received");
            Firebase_Analytics.Analytics_Facebook("GetMe_Success");

            _stateLogin = SocialController.StateLogin.COMPLETE;
        }
        else
        {
            _stateLogin = SocialController.StateLogin.ERROR;
            Firebase_Analytics.Analytics_Facebook("GetMe_Error");
        }

        // Set on success and on failure, so it only says a response arrived; _stateLogin tells
        // which.
        _completeLoadMe = true;
    }

    private void GetFriendList()
    {
        Firebase_Analytics.Analytics_Facebook("GetFriend_Start");
        FB.API(
            GET_FRIEND,
            HttpMethod.GET,
            GetFriendListInfo,
            null
        );
    }

    private void GetFriendListInfo(IResult result)
    {
        if (result == null)
        {
            Debug.Log("<== Facebook ==> GetFriendListInfo result is null");
            return;
        }
        // A failed request has no list: the load is over, with no friends added.
        if (!string.IsNullOrEmpty(result.Error))
        {
            _completeLoadFriend = true;
            return;
        }
        Firebase_Analytics.Analytics_Facebook("GetFriend_Success");
        // "data" holds one object per friend. The avatar URL below is built from the friend's id
        // with type=normal, not from the picture field.
        var getListFriend = (List<object>)result.ResultDictionary["data"];
        Dictionary<string, object> mdictValue = new Dictionary<string, object>();

        foreach (var value in getListFriend)
        {
            mdictValue = (Dictionary<string, object>)value;
            UserInfo info = new UserInfo();

            IDictionary<string, object> profilePictureObj = (Dictionary<string, object>)mdictValue["picture"];
            IDictionary<string, object> profilePictureData = (Dictionary<string, object>)(profilePictureObj["data"]);

            info._Name = mdictValue["name"].ToString();
            info._FB_ID = mdictValue["id"].ToString();
            info._AvatarURL = "https://graph.facebook.com/" + info._FB_ID + "/picture?type=normal";

            AddFriendList(info);
        }
        // A null result returns early and leaves this flag false; an error sets it above.
        _completeLoadFriend = true;
    }

    private void AddFriendList(UserInfo info)
    {
        // Linear scan by id. A match updates name and avatar in place, and the loop does not stop
        // there. Example: the list holds A and B and B arrives again, so B is refreshed and the
        // count stays 2.
        bool add = true;
        for (int i = 0; i < _friendList.Count; i++)
        {
            if (_friendList[i]._FB_ID.Equals(info._FB_ID))
            {
                _friendList[i]._Name = info._Name;
                _friendList[i]._AvatarURL = info._AvatarURL;
                add = false;
            }
        }

        if (add)
        {
            _friendList.Add(info);
        }
    }

    /*
     * Return the list of friends.
     */
    public List<UserInfo> FriendInfo()
    {
        return _friendList;
    }

    #region FB Score
    public void SetScore(long value)
    {
        // Does nothing when not logged in. The score is sent as a string form field, e.g. 1500
        // becomes "1500".
        if (FB.IsLoggedIn)
        {
            Dictionary<string, string> Mydic = new Dictionary<string, string>();
            Mydic["score"] = value.ToString();

            FB.API("/me/scores", HttpMethod.POST, SetScoreCallBack, Mydic);
        }
    }

    private void SetScoreCallBack(IResult res)
    {
        // Assumes the SDK never hands back a null result here.
        Debug.Log(string.IsNullOrEmpty(res.Error) ? "Submit sucess" : "Submit error: " + res.Error);
    }

    private void GetScore()
    {
        FB.API(
            "/app/scores",
            HttpMethod.GET,
            GetScoreCallBack
        );
    }

    private void GetScoreCallBack(IResult result)
    {
        // Reads each entry's score as an int and the user's id. The flag is set whether or not a
        // body came back.
        if (!string.IsNullOrEmpty(result.RawResult))
        {
            var getList = (List<object>)result.ResultDictionary["data"];
            Dictionary<string, object> mdictValue = new Dictionary<string, object>();

            foreach (var value in getList)
            {
                mdictValue = (Dictionary<string, object>)value;
                int scoreNum = int.Parse(mdictValue["score"].ToString());

                IDictionary<string, object> user = (Dictionary<string, object>)(mdictValue["user"]);
                string userId = user["id"].ToString();
            }
        }

        _completeLoadScore = true;
    }
    #endregion

    /// <summary>
    /// Poll targets for callers waiting on the requests started by Initialize.
    /// </summary>
    public bool IsCompleteLoadMe()
    {
        return _completeLoadMe;
    }

    public bool IsCompleteLoadFriend()
    {
        return _completeLoadFriend;
    }

    public bool IsCompleteLoadMyScore()
    {
        return _completeLoadScore;
    }    
}
