// Stand-in for the native bridge: Flurry analytics events are logged, not sent.
using UnityEngine;

public class NativeCode
{
	private static NativeCode instance = new NativeCode();

	public static NativeCode Instance
	{
		get
		{
			return instance;
		}
	}

	/// <summary>
	/// eventParams are key/value pairs.
	/// </summary>
	public void SendFlurryData(string eventName, params string[] eventParams)
	{
		Debug.Log("Flurry: " + eventName + " " + string.Join(" ", eventParams));
	}
}
