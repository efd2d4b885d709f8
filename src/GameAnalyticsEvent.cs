/*
 * Analytics event enum whose only member is a placeholder with value 0.
 */
using UnityEngine;

public enum GameAnalyticsEvent {

	Uknown = 0

}
