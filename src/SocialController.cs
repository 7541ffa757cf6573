using System.Collections;
using UnityEngine;

/// <summary>
/// Social login flow (Facebook then Firebase) and its timeout window.
/// </summary>
public class SocialController : MonoBehaviour
{
    public enum StateLogin
    {
        NONE,
        START,
        LOGIN,
        COMPLETE,
        CANCEL,
        ERROR
    }

    public static SocialController Instance;

    [HideInInspector]
    public int stateLogin;
    [HideInInspector]
    public UserInfo _myInfo = new UserInfo();

    float _timeOutEnd;

    void Awake()
    {
        Instance = this;
        stateLogin = 0;
        if (_myInfo == null)
        {
            _myInfo = new UserInfo();
        }
    }

    public void StarCheckTimeOut(float seconds)
    {
        _timeOutEnd = Time.realtimeSinceStartup + seconds;
    }

    public bool CheckTimeOut()
    {
        return Time.realtimeSinceStartup >= _timeOutEnd;
    }

    public void LoginFacebook()
    {
        FBController.Instance.Initialize();
    }

    public void LoginFriebase()
    {
    }

    public IEnumerator ProcessLoginFBInGame()
    {
        yield break;
    }
}
