// Stand-in for the native push-notification registration: there are no notifications.
using UnityEngine;

public static class PushNotifications
{
	public static void Init()
	{
	}
}
