// Stand-in for the Google game service sign-in (answers after a moment; signed in only when the network is reachable).
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GoogleService : MonoBehaviour
{
    public static GoogleService _this;

    private bool _isAuthenticated;
    private readonly List<Action<bool>> _waiting = new List<Action<bool>>();

    private void Awake()
    {
        _this = this;
    }

    /// A request made while a sign-in is under way waits for that sign-in's answer, as the service does.
    public void SignInManual(Action<bool> onResult)
    {
        _waiting.Add(onResult);
        if (_waiting.Count == 1)
        {
            StartCoroutine(SignIn());
        }
    }

    private IEnumerator SignIn()
    {
        yield return new WaitForSecondsRealtime(0.5f);
        _isAuthenticated = Application.internetReachability != NetworkReachability.NotReachable;
        List<Action<bool>> waiting = new List<Action<bool>>(_waiting);
        _waiting.Clear();
        foreach (Action<bool> onResult in waiting)
        {
            if (onResult != null)
            {
                onResult(_isAuthenticated);
            }
        }
    }

    public bool IsAuthenticated()
    {
        return _isAuthenticated;
    }
}
