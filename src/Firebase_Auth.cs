using UnityEngine;

/// <summary>
/// The game's Firebase sign-in; _stateLogin is polled by the loading states.
/// </summary>
public class Firebase_Auth : MonoBehaviour
{
    public static Firebase_Auth Instance;

    [HideInInspector]
    public SocialController.StateLogin _stateLogin = SocialController.StateLogin.NONE;

    void Awake()
    {
        Instance = this;
        _stateLogin = SocialController.StateLogin.NONE;
    }
}
