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

    /// <summary>Signs in to Firebase with the Facebook login; Firebase_Auth._stateLogin tells the result.</summary>
    public void LoginFriebase()
    {
        SaveGame._this.dataSaveDetail._FB_ID = _myInfo._FB_ID;
        Firebase_Auth.Instance.Login(FBController.Instance.GetAccessToken());
    }

    /// <summary>
    /// The Login_FB dialog's login: Facebook, then as loading does Firebase, the player's record,
    /// the friends and the cloud save; a newer cloud save redraws the menu and is announced by the
    /// Cloud_New_Data dialog. stateLogin ends 2 when logged in, else 0.
    /// </summary>
    public IEnumerator ProcessLoginFBInGame()
    {
        LoadingMini.Instance.SetInLoading();
        LoginFacebook();
        StarCheckTimeOut(10f);
        yield return new WaitUntil(() => IsAnswered(FBController.Instance._stateLogin) || CheckTimeOut());
        if (FBController.Instance._stateLogin == StateLogin.COMPLETE)
        {
            SaveGame._this.dataSaveDetail._isLoginFB = true;
            LoginFriebase();
            yield return new WaitUntil(() => IsAnswered(Firebase_Auth.Instance._stateLogin) || CheckTimeOut());
            if (Firebase_Auth.Instance._stateLogin == StateLogin.COMPLETE)
            {
                Firebase_Data.Instance.CheckCreateUser(_myInfo);
                Firebase_Data.Instance.GetFriend();
                Firebase_Storage.Instance.CreateReference();
                Firebase_Storage.Instance.SyncDataSave();
                if (Firebase_Storage.Instance.resultSyn == SaveGame.SynResult.ServerIsNew)
                {
                    HudManager._this.ReloadFormIClound();
                    // The Login_FB dialog (the same object) and the settings screen its Yes opens finish first.
                    yield return new WaitUntil(() => HudMainMenu.Instance.IsReadyEffect() && (HudController.Instance._dialog == null || !HudController.Instance._dialog.gameObject.activeSelf));
                    HudController.Instance.InitDialog(Dialog.TypeDialog.Cloud_New_Data, "Cloud Save", "Your newer save from the cloud has been loaded.", null, null, false, true, string.Empty, "OK");
                }
            }
            SaveGame._this.DataSave();
        }
        stateLogin = SaveGame._this.dataSaveDetail._isLoginFB ? 2 : 0;
        LoadingMini.Instance.SetOutLoading();
    }

    static bool IsAnswered(StateLogin state)
    {
        return state == StateLogin.COMPLETE || state == StateLogin.CANCEL || state == StateLogin.ERROR;
    }
}
