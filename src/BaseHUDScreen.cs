using UnityEngine;

/// <summary>
/// Base of the menu screens that HudController opens and closes.
/// </summary>
public class BaseHUDScreen : MonoBehaviour
{
    public virtual void InitIn()
    {
    }

    public virtual void InitOut()
    {
    }
}
