/*
 * Stores position keyframes and evaluates them at a given time, either linearly or as a cubic
 * Hermite curve with Catmull-Rom style tangents. AddKey gathers keys and Init freezes them. For
 * CatmullRom, Init also computes each key's tangent from its neighbours, scaled by
 * catmullRomFactor. GetValue clamps at both ends and walks forward from a cached segment index,
 * which Rewind resets, so keys must be added in ascending time order.
 */
using System.Collections.Generic;
using UnityEngine;

public class Vector3Spline
{
	private Vector3Spline.Key[] keys;

	private List<Vector3Spline.Key> tempKeys = new List<Vector3Spline.Key>();

	private int last;

	private int index;

	private SplineType splineType;

	private float catmullRomFactor = 0.5f;

	public Vector3Spline(SplineType splineType, params float[] factors)
	{
		this.splineType = splineType;
		// Only the first factor is read, and only for CatmullRom; otherwise the default of 0.5
		// remains.
		if (splineType == SplineType.CatmullRom && factors.Length > 0)
		{
			this.catmullRomFactor = factors[0];
		}
	}

	public void AddKey(float time, Vector3 v)
	{
		if (this.keys != null)
		{
			Debug.Log("Spline already initialized");
			return;
		}
		this.tempKeys.Add(new Vector3Spline.Key(time, v));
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
		// Tangents need the neighbouring keys, so they are computed only once the array is frozen.
		if (this.splineType == SplineType.CatmullRom)
		{
			for (int i = 0; i < this.keys.Length; i++)
			{
				this.keys[i].InitTangent(this.keys, i, this.splineType, new float[]
				{
					this.catmullRomFactor
				});
			}
		}
		this.index = 0;
	}

	public void Rewind()
	{
		this.index = 0;
	}

	public Vector3 GetValue(float time)
	{
		if (this.keys == null)
		{
			// Before Init, this returns zero without logging anything.
			return Vector3.zero;
		}
		if (this.keys.Length == 0)
		{
			Debug.Log("No keys in spline");
			return Vector3.zero;
		}
		if (time <= this.keys[0].time)
		{
			return this.keys[0].v;
		}
		if (time >= this.keys[this.last].time)
		{
			return this.keys[this.last].v;
		}
		// The index only advances; to query an earlier time after a later one, call Rewind first.
		while (this.index < this.last && time >= this.keys[this.index + 1].time)
		{
			this.index++;
		}
		float num = (time - this.keys[this.index].time) / (this.keys[this.index + 1].time - this.keys[this.index].time);
		if (this.splineType == SplineType.CatmullRom)
		{
			// These are the Hermite basis weights. At num 0 they are (1, 0, 0, 0), which gives
			// this key, and at 1 they are (0, 0, 1, 0), which gives the next key. At 0.5 they are
			// 0.5, 0.125, 0.5 and −0.125.
			float num2 = num * num;
			float num3 = num2 * num;
			float d = 2f * num3 - 3f * num2 + 1f;
			float d2 = num3 - 2f * num2 + num;
			float d3 = -2f * num3 + 3f * num2;
			float d4 = num3 - num2;
			return this.keys[this.index].v * d + this.keys[this.index].m * d2 + this.keys[this.index + 1].v * d3 + this.keys[this.index + 1].m * d4;
		}
		// Linear case: with num 0.25 the result is three quarters of this key plus a quarter of
		// the next.
		return this.keys[this.index].v * (1f - num) + this.keys[this.index + 1].v * num;
	}

	public class Key
	{
		public float time;

		public Vector3 v;

		public Vector3 m;

		public Key(float time, Vector3 v)
		{
			this.time = time;
			this.v = v;
		}

		/// <summary>
		/// End keys use a one-sided difference, while inner keys use next minus previous:
		/// neighbours at 0 and 4 with factor 0.5 give a tangent of 2.
		/// </summary>
		public void InitTangent(Vector3Spline.Key[] keys, int myIndex, SplineType splineType, params float[] factors)
		{
			if (splineType == SplineType.CatmullRom && factors.Length > 0)
			{
				float num = factors[0];
				if (myIndex == 0)
				{
					this.m = (keys[1].v - this.v) * num;
				}
				else if (myIndex == keys.Length - 1)
				{
					this.m = (this.v - keys[keys.Length - 2].v) * num;
				}
				else
				{
					this.m = (keys[myIndex + 1].v - keys[myIndex - 1].v) * num;
				}
			}
		}
	}
}
