/*
 * Analytics event codes 0 to 5 for a notification that opens the app and for ad stream steps.
 */
using UnityEngine;

public enum NagAnalyticsEvent
{
    NotificationOpenApp = 0,
    NagAddStartStream = 1,
    NadAdStreamDone = 2,
    NagAdShow = 3,
    NagAdClick = 4,
    NagAdClose = 5
}
