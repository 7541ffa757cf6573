// Stand-in for the Google game service sign-in (answers after a moment; signed in only when the network is reachable).
using System;
using System.Collections;
using UnityEngine;

public class GoogleService : MonoBehaviour
{
    public static GoogleService _this;

    private bool _isAuthenticated;

    private void Awake()
    {
        _this = this;
    }

    public void SignInManual(Action<bool> onResult)
    {
        StartCoroutine(SignIn(onResult));
    }

    private IEnumerator SignIn(Action<bool> onResult)
    {
        yield return new WaitForSecondsRealtime(0.5f);
        _isAuthenticated = Application.internetReachability != NetworkReachability.NotReachable;
        if (onResult != null)
        {
            onResult(_isAuthenticated);
        }
    }

    public bool IsAuthenticated()
    {
        return _isAuthenticated;
    }
}
