/*
 * Interpolated value that passes through a middle value: t below 0.5 moves from base toward
 * middle, t above 0.5 moves from middle toward target, and exactly 0.5 gives the middle value.
 * Each half rescales t to the range 0..1. The second half mirrors the easing curve, so it slows
 * into the target the way the first half leaves the base.
 */
using System;
using UnityEngine;

public class TwoStepInterpolatedValue : InterpolatedValue
{
	private object middleValue;

	public TwoStepInterpolatedValue(string name, Type valueType, object baseValue, object middleValue, object targetValue) : base(name, valueType, baseValue, targetValue)
	{
		this.middleValue = middleValue;
	}

	public override void Interpolate(float t)
	{
		if (t < 0.5f)
		{
			this.currentValue = Interpolator.Interpolate(this.baseValue, this.middleValue, Interpolator.GetInterpolationFactor(t * 2f, this.interpolatorType), this.valueType);
		}
		else if (t == 0.5f)
		{
			this.currentValue = this.middleValue;
		}
		else
		{
			// For t = 0.75 the rescaled input is 1 − 0.5 = 0.5, and the factor used is 1 − f(0.5),
			// where f is the easing for interpolatorType.
			this.currentValue = Interpolator.Interpolate(this.middleValue, this.targetValue, -Interpolator.GetInterpolationFactor(1f - (t - 0.5f) * 2f, this.interpolatorType) + 1f, this.valueType);
		}
	}

	public override void SetValues(params object[] values)
	{
		// Expects exactly base, middle and target, in that order; any other count logs a message
		// and leaves the values unchanged.
		if (values.Length != 3)
		{
			Debug.Log("AdvancedInterpolator.InterpolatedValue.SetParams: params count != 3");
			return;
		}
		this.baseValue = values[0];
		this.middleValue = values[1];
		this.targetValue = values[2];
	}
}
