/*
 * Stores rotation keyframes and returns a slerped rotation for a given time. AddKey collects keys
 * and Init freezes them into an array, after which no more can be added. GetValue clamps to the
 * first or last key outside their range and walks forward from a cached segment index, so keys
 * must be added in ascending time order.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuaternionSpline
{
	private QuaternionSpline.Key[] keys;

	private List<QuaternionSpline.Key> tempKeys = new List<QuaternionSpline.Key>();

	private int last;

	private int index;

	public void AddKey(float time, Quaternion q)
	{
		if (this.keys != null)
		{
			Debug.Log("Spline already initialized");
			return;
		}
		this.tempKeys.Add(new QuaternionSpline.Key(time, q));
	}

	public void Init()
	{
		if (this.keys != null)
		{
			Debug.Log("Spline already initialized");
			return;
		}
		this.keys = this.tempKeys.ToArray();
		this.tempKeys.Clear();
		this.last = this.keys.Length - 1;
		this.index = 0;
	}

	public void Reset()
	{
		this.index = 0;
	}

	public Quaternion GetValue(float time)
	{
		if (this.keys == null)
		{
			Debug.Log("Spline not initialized");
			return Quaternion.identity;
		}
		if (this.keys.Length == 0)
		{
			Debug.Log("No keys in spline");
			return Quaternion.identity;
		}
		if (time <= this.keys[0].time)
		{
			return this.keys[0].q;
		}
		if (time >= this.keys[this.last].time)
		{
			return this.keys[this.last].q;
		}
		// The cursor only moves forward. To query an earlier time, call Reset first; otherwise
		// Slerp clamps the negative t and returns the cursor's key.
		while (this.index < this.last && time >= this.keys[this.index + 1].time)
		{
			this.index++;
		}
		// With keys at times 1 and 3 and a query at 2, t = 0.5.
		float t = (time - this.keys[this.index].time) / (this.keys[this.index + 1].time - this.keys[this.index].time);
		return Quaternion.Slerp(this.keys[this.index].q, this.keys[this.index + 1].q, t);
	}

	public class Key
	{
		public float time;

		public Quaternion q;

		public Key(float time, Quaternion q)
		{
			this.time = time;
			this.q = q;
		}
	}
}
