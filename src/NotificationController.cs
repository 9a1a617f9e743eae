/*
 * Start only checks SaveManager.NotificationRegistered and returns early when it is set.
 */
using System;
using UnityEngine;

public class NotificationController : MonoBehaviour
{

    void Start()
    {
        if (SaveManager.NotificationRegistered)
            return;
    }

    void ScheduleNotificationForiOSWithMessage(string text, DateTime fireDate)
    {
    }
}
