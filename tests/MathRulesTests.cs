/*
 * Checks the math helpers on their own: the timed Interpolator and its two-stage variant, the
 * easing factors, the Vector3 and Quaternion splines, Range, Mathfx and the flags CarPositionState
 * derives from three grounded inputs. Each test passes explicit times or inputs and compares the
 * results with values worked out from them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MathRulesTests
{
	[Fact]
	public void InterpolatorRunsForwardFinishesOnTargetAndReversesMidRun()
	{
		int finished = 0;
		// Each animated value is a name, a type, a start and a target over one 2 s run: x goes 0
		// to 10 and v goes from zero to (0, 4, 0).
		Interpolator interpolator = new Interpolator(2f, "x", typeof(float), 0f, 10f, "v", typeof(Vector3), Vector3.zero, new Vector3(0, 4, 0));
		interpolator.finishCallback = () => finished++;

		Assert.False(interpolator.Update(0f));
		interpolator.StartForward(1f, false);
		// Started at 1 s, an update at 1.5 s is 0.5 s of 2 s, a quarter of the run: x = 2.5 and v
		// = (0, 1, 0).
		Assert.True(interpolator.Update(1.5f));
		Assert.Equal(2.5f, (float)interpolator.GetValue("x"), 4);
		Assert.Equal(new Vector3(0, 1, 0), (Vector3)interpolator.GetValue("v"));

		// 0.5 s into the run, reversing continues from the same point back towards the base.
		interpolator.StartBackward(1.5f, false);
		interpolator.Update(1.75f);
		// 0.25 s back from the quarter point leaves 0.125 of the way: 0.125 · 10 = 1.25.
		Assert.Equal(1.25f, (float)interpolator.GetValue("x"), 4);

		interpolator.StartForward(10f, true);
		interpolator.Update(20f);
		// Past the end, x rests on its target and the next Update returns false; the finish
		// callback counts one finish across both late updates.
		Assert.False(interpolator.Update(21f));
		Assert.Equal(10f, (float)interpolator.GetValue("x"));
		Assert.Equal(1, finished);
	}

	[Theory]
	[InlineData(InterpolatorType.Nearest, 0.5f, 0f)]
	[InlineData(InterpolatorType.Nearest, 0.6f, 1f)]
	[InlineData(InterpolatorType.Hermite, 0.25f, 0.15625f)]
	[InlineData(InterpolatorType.Sinerp, 1f / 3f, 0.5f)]
	[InlineData(InterpolatorType.Coserp, 2f / 3f, 0.5f)]
	public void EasingCurves(InterpolatorType type, float t, float expected)
	{
		// The expected values are 3·0.25² − 2·0.25³ = 0.15625, sin(π/6) = 0.5 and 1 − cos(π/3) =
		// 0.5; Nearest keeps 0 at exactly 0.5 and gives 1 at 0.6.
		Assert.Equal(expected, Interpolator.GetInterpolationFactor(t, type), 4);
	}

	[Fact]
	public void TwoStepInterpolatorGoesInHoldsThenGoesOut()
	{
		// Read from the updates below, the spans are 1 s in (0 to 10), 2 s held on 10 and 4 s out
		// (10 to 30), 7 s in all; at 4 s the out stage is 1 s of 4 along, so 10 + 0.25 · 20 = 15.
		TwoStepInterpolator interpolator = new TwoStepInterpolator(1f, 2f, 4f, "x", typeof(float), 0f, 10f, 30f);
		interpolator.StartForward(0f, false);

		interpolator.Update(0.5f);
		Assert.Equal(5f, (float)interpolator.GetValue("x"), 4);
		interpolator.Update(2f);
		Assert.Equal(10f, (float)interpolator.GetValue("x"));
		interpolator.Update(4f);
		Assert.Equal(15f, (float)interpolator.GetValue("x"), 4);
		interpolator.Update(7f);
		Assert.Equal(30f, (float)interpolator.GetValue("x"));
		Assert.True(interpolator.Finished);

		// Backward the target comes first: 0.5 s into the run is halfway from target to middle.
		interpolator.StartBackward(0f, false);
		interpolator.Update(0.5f);
		Assert.Equal(20f, (float)interpolator.GetValue("x"), 4);
	}

	[Fact]
	public void Vector3SplineClampsInterpolatesAndRewinds()
	{
		Vector3Spline linear = new Vector3Spline(SplineType.Linear);
		linear.AddKey(0f, Vector3.zero);
		linear.AddKey(1f, new Vector3(2, 0, 0));
		linear.AddKey(3f, new Vector3(2, 4, 0));
		linear.Init();

		Assert.Equal(Vector3.zero, linear.GetValue(-1f));
		// Times outside the keys clamp to the end keys; 2 s is halfway between the keys at 1 and
		// 3, so y is half of 4.
		Assert.Equal(new Vector3(2, 2, 0), linear.GetValue(2f));
		Assert.Equal(new Vector3(2, 4, 0), linear.GetValue(5f));
		linear.Rewind();
		Assert.Equal(new Vector3(1, 0, 0), linear.GetValue(0.5f));

		// Catmull-Rom passes through the keys and bends between them along the tangents.
		Vector3Spline curve = new Vector3Spline(SplineType.CatmullRom, 0.5f);
		curve.AddKey(0f, Vector3.zero);
		curve.AddKey(1f, new Vector3(1, 1, 0));
		curve.AddKey(2f, new Vector3(2, 0, 0));
		curve.Init();
		Assert.Equal(new Vector3(0.4375f, 0.5625f, 0), curve.GetValue(0.5f));
		Assert.Equal(new Vector3(1, 1, 0), curve.GetValue(1f));
		// The keys are mirrored about x = 1, so 1.5 gives 2 − 0.4375 on x and the same 0.5625 on
		// y.
		Assert.Equal(new Vector3(1.5625f, 0.5625f, 0), curve.GetValue(1.5f));
	}

	[Fact]
	public void QuaternionSplineSlerpsBetweenKeysAndClamps()
	{
		QuaternionSpline spline = new QuaternionSpline();
		Assert.Equal(Quaternion.identity, spline.GetValue(0f));
		spline.AddKey(0f, Quaternion.identity);
		spline.AddKey(2f, Quaternion.Euler(0, 0, 90));
		spline.Init();

		Assert.Equal(Quaternion.identity, spline.GetValue(-1f));
		Assert.True(Quaternion.Angle(Quaternion.Euler(0, 0, 45), spline.GetValue(1f)) < 0.1f);
		Assert.True(Quaternion.Angle(Quaternion.Euler(0, 0, 90), spline.GetValue(3f)) < 0.1f);
	}

	[Fact]
	public void RangeMapsBothWaysWithoutClampingAndMathfxLandsOnTarget()
	{
		Range range = new Range(10f, 20f);
		// Lerp does not clamp: 10 + 2 · 10 = 30; Normalize maps back, (5 − 10) / 10 = −0.5.
		Assert.Equal(30f, range.Lerp(2f));
		Assert.Equal(-0.5f, range.Normalize(5f));

		// GoTo moves at most the step towards the target, landing on it when closer: 0 towards 0.3
		// stops at 0.3, 1 towards 0 stops at 0.6.
		Assert.Equal(0.3f, Mathfx.GoTo(0f, 0.3f, 0.4f));
		Assert.Equal(0.6f, Mathfx.GoTo(1f, 0f, 0.4f), 5);
		Assert.Equal(0.4f, Mathfx.GoTo(0f, 1f, 0.4f));
		Assert.Equal(0.5f, Mathfx.Sin(30f), 5);
	}

	[Theory]
	[InlineData(false, false, false, "InAir WheelsInAir")]
	[InlineData(false, false, true, "WheelsInAir")]
	[InlineData(true, false, false, "WheelyFront")]
	[InlineData(false, true, false, "WheelyBack")]
	[InlineData(true, true, false, "WheelsGrounded")]
	public void CarPositionStateDerivations(bool front, bool back, bool body, string expected)
	{
		// The inputs are static, so each row sets all three before reading the derived flags.
		CarPositionState.FrontWheelGrounded = front;
		CarPositionState.BackWheelGrounded = back;
		CarPositionState.BaseGrounded = body;

		string[] names = { "InAir", "WheelsInAir", "WheelyFront", "WheelyBack", "WheelsGrounded" };
		bool[] derived =
		{
			CarPositionState.InAir, CarPositionState.WheelsInAir, CarPositionState.WheelyFront,
			CarPositionState.WheelyBack, CarPositionState.WheelsGrounded,
		};
		Assert.Equal(expected, string.Join(" ", names.Where((name, i) => derived[i])));
	}
}
