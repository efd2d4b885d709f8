/*
 * Holds one named value of a fixed type that moves between a base and a target. Interpolator
 * drives it with a progress from 0 to 1 and reads currentValue back. The BaseValue and TargetValue
 * setters silently keep the old value when given a different type.
 */
using System;
using UnityEngine;

public class InterpolatedValue
{
    public String name;
    public Type valueType;
    public InterpolatorType interpolatorType;

    protected System.Object baseValue;
    protected System.Object targetValue;
    public System.Object currentValue;

    public InterpolatedValue(String name, Type valueType, System.Object baseValue, System.Object targetValue)
    {
        this.name = name;
        this.valueType = valueType;
        this.interpolatorType = InterpolatorType.Linear;
        this.baseValue = baseValue;
        this.targetValue = targetValue;
        // Starts at the base, so reading it before the first Interpolate gives baseValue.
        currentValue = baseValue;
    }

    public virtual void Interpolate(float t)
    {
        currentValue = Interpolator.Interpolate(baseValue, targetValue,
            Interpolator.GetInterpolationFactor(t, interpolatorType), valueType);
    }

    /// <summary>
    /// Expects exactly two values, base then target; any other count is logged and ignored. Types
    /// are not checked here, because Interpolator.SetValues checks them before calling this.
    /// </summary>
    public virtual void SetValues(params System.Object[] values)
    {
        if (values.Length!=2)
        {
            Debug.Log("SimpleInterpolator.InterpolatedValue.SetParams: params count != 3");
            return;
        }

        baseValue = values[0];
        targetValue = values[1];
    }

    public bool CheckValueType(System.Object value)
    {
         return valueType.IsInstanceOfType(value);
    }

    /// <summary>
    /// A null or empty list fails; otherwise every entry must be an instance of valueType.
    /// </summary>
    public bool CheckValuesTypes(params System.Object[] values)
    {
        if (values == null || values.Length==0)
            return false;

        for (int i = 0; i < values.Length; i++)
        {
            if (!valueType.IsInstanceOfType(values[i]))
                return false;
        }

        return true;
    }

    public System.Object BaseValue
    {
        get { return baseValue; }
        set
        {
            if (CheckValueType(value))
                baseValue = value;
        }
    }

    public System.Object TargetValue
    {
        get { return targetValue; }
        set
        {
            if (CheckValueType(value))
                targetValue = value;
        }
    }

    /// <summary>
    /// Lets the next run start from where the last one stopped instead of jumping back to the old
    /// base.
    /// </summary>
    public void UseCurrentValueAsBase()
    {
        baseValue = currentValue;
    }

}
