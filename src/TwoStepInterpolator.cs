/*
 * Runs a set of TwoStepInterpolatedValues through three timed phases: timeIn to reach the middle
 * values, duration holding them, and timeOut to reach the targets. The constructor reads the
 * values as flat groups of five (name, Type, base, middle, target), type-checks every group, and
 * builds one value per group. Callers start a run with StartForward or StartBackward, then call
 * Update with the current time each frame. Update turns the elapsed time into the 0..1 factor the
 * values expect.
 */
using System;
using UnityEngine;

public class TwoStepInterpolator : Interpolator
{
	private float timeIn;

	private float timeOut;

	public TwoStepInterpolator(float timeIn, float duration, float timeOut, params object[] valuesParams) : base(duration, valuesParams)
	{
		this.timeIn = timeIn;
		this.duration = duration;
		this.timeOut = timeOut;
		// On bad input the constructor only logs and returns, so values is not built here.
		if (valuesParams == null || valuesParams.Length == 0 || valuesParams.Length % 5 != 0)
		{
			Debug.Log("Interpolator.CreateAdvanced: Wrong interpolator params");
			return;
		}
		bool flag = true;
		// Stops at the first bad group; base, middle and target must each be a supported type and
		// an instance of the group's Type.
		for (int i = 0; i < valuesParams.Length && flag; i += 5)
		{
			if (!(valuesParams[i] is string))
			{
				flag = false;
			}
			else if (!(valuesParams[i + 1] is Type))
			{
				flag = false;
			}
			else if (!Interpolator.IsTypeSupported(valuesParams[i + 2]))
			{
				flag = false;
			}
			else if (!(valuesParams[i + 1] as Type).IsInstanceOfType(valuesParams[i + 2]))
			{
				flag = false;
			}
			else if (!Interpolator.IsTypeSupported(valuesParams[i + 3]))
			{
				flag = false;
			}
			else if (!(valuesParams[i + 1] as Type).IsInstanceOfType(valuesParams[i + 3]))
			{
				flag = false;
			}
			else if (!Interpolator.IsTypeSupported(valuesParams[i + 4]))
			{
				flag = false;
			}
			else if (!(valuesParams[i + 1] as Type).IsInstanceOfType(valuesParams[i + 4]))
			{
				flag = false;
			}
		}
		if (!flag)
		{
			Debug.Log("Interpolator.CreateAdvanced: Wrong params types");
			return;
		}
		// Fifteen params make three groups and so three values.
		this.values = new TwoStepInterpolatedValue[valuesParams.Length / 5];
		for (int j = 0; j < valuesParams.Length; j += 5)
		{
			this.values[j / 5] = new TwoStepInterpolatedValue(valuesParams[j] as string, valuesParams[j + 1] as Type, valuesParams[j + 2], valuesParams[j + 3], valuesParams[j + 4]);
		}
	}

	public override void StartForward(float startTime, bool restartIfActive)
	{
		// If a run is active and not being restarted, a call in the current direction does
		// nothing.
		if (!this.finished && !restartIfActive)
		{
			if (!this.forward)
			{
				// Reversing mid-run mirrors the elapsed time: with a total of 4, a start at 10 and
				// a reversal at 11, startTime moves to 8, so the elapsed time becomes 3.
				this.startTime = startTime - (1f - (startTime - this.startTime) / this.TotalDuration) * this.TotalDuration;
				this.forward = true;
			}
			return;
		}
		this.startTime = startTime;
		this.forward = true;
		this.finished = false;
	}

	public override void StartBackward(float startTime, bool restartIfActive)
	{
		if (!this.finished && !restartIfActive)
		{
			if (this.forward)
			{
				this.startTime = startTime - (1f - (startTime - this.startTime) / this.TotalDuration) * this.TotalDuration;
				this.forward = false;
			}
			return;
		}
		this.startTime = startTime;
		this.forward = false;
		this.finished = false;
	}

	public override bool Update(float time)
	{
		if (this.finished)
		{
			return false;
		}
		if (time >= this.startTime + this.timeIn + this.duration + this.timeOut)
		{
			this.finished = true;
			// Clamps to the end so values land exactly on the target; the callback fires once,
			// after they are applied, because finished short-circuits later calls.
			time = 1f;
		}
		else if (time >= this.startTime + this.timeIn + this.duration)
		{
			// After the hold phase at 0.5 comes the out phase: with timeOut 2, one second into it
			// gives 0.5 + 1/4 = 0.75.
			time = 0.5f + (time - this.startTime - this.timeIn - this.duration) / (this.timeOut * 2f);
		}
		else if (time >= this.startTime + this.timeIn)
		{
			time = 0.5f;
		}
		else
		{
			// During the in phase, timeIn 2 and one second elapsed give 1/4 = 0.25.
			time = (time - this.startTime) / (this.timeIn * 2f);
		}
		if (!this.forward)
		{
			// A backward run plays the same timeline mirrored, so when it finishes it lands on the
			// base values.
			time = 1f - time;
		}
		for (int i = 0; i < this.values.Length; i++)
		{
			this.values[i].Interpolate(time);
		}
		if (this.finished && this.finishCallback != null)
		{
			this.finishCallback();
		}
		return true;
	}

	private float TotalDuration
	{
		get
		{
			return this.timeIn + this.duration + this.timeOut;
		}
	}
}
