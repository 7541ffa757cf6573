using System;
using Assets.SimpleAndroidNotifications;
using UnityEngine;

/// <summary>
/// Schedules the game's local reminders on the device while pushing is allowed.
/// </summary>
public class PushLocalNotification
{
    public bool isCanPush;

    public void AddNotification(string message, TimeSpan delay)
    {
        if (!isCanPush)
        {
            return;
        }
        NotificationManager.SendWithAppIcon(delay, "Reminder", message, Color.white);
    }

    public void ClearAllScheduleLocalNotification()
    {
        NotificationManager.CancelAll();
    }

    public void EnableLocalNotification()
    {
        isCanPush = true;
    }
}
