/*
 * Animates a set of named values over a fixed duration, forward or backward, using times the
 * caller supplies. The constructor takes groups of four parameters (name, Type, base, target) and
 * builds one InterpolatedValue per group. StartForward or StartBackward arms a run, Update is then
 * called each frame to write the current values, and GetValue reads them by name. KeysComparer
 * orders Key objects by time.
 */
using System;
using UnityEngine;
using System.Collections;

public class Interpolator
{
    public InterpolatorCallback finishCallback;

    protected InterpolatedValue[] values;

    protected float startTime;
    protected float duration;

    protected bool forward;

    /// <summary>
    /// Starts true, so Update does nothing until a Start call.
    /// </summary>
    protected bool finished = true;

    public Interpolator(float duration, params System.Object[] valuesParams)
    {
        this.duration = duration;

        // Each value needs four entries, for example "alpha", typeof(float), 0f, 1f. A null or
        // empty list, or a count not divisible by four, is logged and construction stops without
        // building any values.
        if (valuesParams == null ||
            valuesParams.Length == 0 ||
            valuesParams.Length % 4 != 0)
        {
            Debug.Log("Interpolator.CreateSimple: Wrong interpolator params");
            return;
        }

        bool correct = true;
        // Every group is checked before any value is built, and the loop stops at the first bad
        // group. Both base and target must be a supported type and an instance of the declared
        // Type.
        for (int i = 0; i < valuesParams.Length && correct; i += 4)
        {
            if (!(valuesParams[i] is String))
                correct = false;
            else if (!(valuesParams[i + 1] is Type))
                correct = false;
            else if (!IsTypeSupported(valuesParams[i + 2]))
                correct = false;
            else if (!IsTypeSupported(valuesParams[i + 3]))
                correct = false;
            else if (!(valuesParams[i + 1] as Type).IsInstanceOfType(valuesParams[i + 2]))
                correct = false;
            else if (!(valuesParams[i + 1] as Type).IsInstanceOfType(valuesParams[i + 3]))
                correct = false;
        }

        if (!correct)
        {
            Debug.Log("SimpleInterpolator: Wrong params types");
            return;
        }

        values = new InterpolatedValue[valuesParams.Length / 4];
        for (int i = 0; i < (valuesParams.Length); i += 4)
        {
            values[i / 4] = new InterpolatedValue(valuesParams[i] as String, valuesParams[i + 1] as Type,
                valuesParams[i + 2], valuesParams[i + 3]);
        }
    }

    public virtual void StartForward(float startTime, bool restartIfActive)
    {
        // While a run is active and no restart is asked for, a forward run simply continues and a
        // backward run is turned around in place.
        if (!finished && !restartIfActive)
        {
            if (!forward)
            {
                // Shifts startTime so the new forward progress equals the current position.
                // Example: duration 2, a backward run started at 10, called at 10.5. Progress is
                // 0.25 and position is 0.75, so startTime becomes 10.5 - 0.75*2 = 9, and forward
                // progress is (10.5-9)/2 = 0.75.
                this.startTime = startTime - (1 - ((startTime - this.startTime) / duration))*duration;
                forward = true;
            }
            return;
            //simply continue in the same direction (if active)
        }
        else
        {
            // A finished run, or a forced restart, begins again at the start of the range.
            this.startTime = startTime;
            forward = true;
            finished = false;
        }
    }

    public virtual void StartBackward(float startTime, bool restartIfActive)
    {
        if (!finished && !restartIfActive)
        {
            if (forward)
            {
                this.startTime = startTime - (1 - ((startTime - this.startTime) / duration)) * duration;
                forward = false;
            }
            return;
            //simply continue in the same direction (if active)
        }
            
        this.startTime = startTime;
        forward = false;
        finished = false;
    }

    /// <summary>
    /// Returns true for every call that writes values, including the one that finishes, and false
    /// once finished.
    /// </summary>
    public virtual bool Update(float time)
    {
        if (finished)
            return false;

       
        // Past the end, progress snaps to exactly 1; the callback runs once the final values are
        // applied.
        if (time >= startTime + duration)
        {
            finished = true;
            time = 1.0f;
        }
        else
        {
            // The time parameter is reused as progress from 0 to 1; for example, startTime 10,
            // duration 2 and time 11 give 0.5.
            time = (time - startTime) / duration;
        }



        // Backward runs use 1 - progress, so they end on the base values.
        if (!forward)
            time = 1.0f - time;

        for (int i = 0; i < values.Length; i++)
        {
            values[i].Interpolate(time);
        }

        if (finished && finishCallback != null)
            finishCallback();

        return true;
    }

    public void SetInterpolationType(String name, InterpolatorType interpolatorType)
    {
        for(int i=0; i<values.Length; i++)
        {
            if (values[i].name==name)
            {
                values[i].interpolatorType = interpolatorType;
                return;
            }
        }
        Debug.Log("Interpolator.SetInterpolationType: can't find value with name: "+name);
    }

    public Boolean HasValue(String name)
    {
        for (int i = 0; i < values.Length; i++)
        {
            if (values[i].name == name)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Returns the current value as object, so callers cast it to the type given at construction.
    /// An unknown name gives null.
    /// </summary>
    public System.Object GetValue(String name)
    {
        for(int i=0; i<values.Length; i++)
        {
            if (values[i].name==name)
                return values[i].currentValue;
        }
        Debug.Log("Interpolator.GetValue: can't find value with name: " + name);
        return null;
    }


    protected InterpolatedValue GetInterpolatedValue(String name)
    {
        for(int i=0; i<values.Length; i++)
        {
            if (values[i].name==name)
                return values[i];
        }
        Debug.Log("Interpolator.GetInterpolatedValue: can't find value with name: " + name);
        return null;
    }

    /// <summary>
    /// Types are checked before SetValues is called; a wrong type or a wrong count leaves the value
    /// untouched.
    /// </summary>
    public void SetValues(String name, params System.Object[] valueParams)
    {
        for (int i = 0; i < (values.Length); i ++)
        {
            if (values[i].name == name)
            {
                if (values[i].CheckValuesTypes(valueParams))
                    values[i].SetValues(valueParams);
                else
                    Debug.Log("Interpolator.SetValueParams: wrong value params types");
                return;
            }
        }

        Debug.Log("Interpolator.SetValueParams: can't find value with name: " + name);
    }

    public bool Finished
    {
        get { return finished; }
    }

    /// <summary>
    /// Maps linear progress to an eased factor. At t = 0.25, Linear gives 0.25, Nearest 0, Hermite
    /// 0.15625, Sinerp about 0.383 and Coserp about 0.076. An unknown type is logged and treated as
    /// Linear.
    /// </summary>
    public static float GetInterpolationFactor(float t, InterpolatorType interpolatorType)
    {
        if (interpolatorType == InterpolatorType.Linear)
            return t;

        if (interpolatorType == InterpolatorType.Nearest)
            return t > 0.5f ? 1.0f : 0.0f;
        if (interpolatorType == InterpolatorType.Hermite)
            return t*t * (3 - 2 * t);
        if (interpolatorType == InterpolatorType.Sinerp)
            return Mathf.Sin(t * Mathf.PI * 0.5f);
        if (interpolatorType == InterpolatorType.Coserp)
            return 1 - Mathf.Cos(t * Mathf.PI * 0.5f);

        Debug.Log("Interpolator.GetInterpolationFactor: unknown InteprolationType: "+interpolatorType);

        return t;
    }

    public static System.Object Interpolate(System.Object val1, System.Object val2, float t, Type valueType)
    {
        if (valueType == typeof(int))
            return (int)((int)val1 * (1 - t) + (int)val2 * t);

        if (valueType == typeof(float))
            return (float)val1 * (1 - t) + (float)val2 * t;

        if (valueType == typeof(Vector2))
            return (Vector2)val1 * (1 - t) + (Vector2)val2 * t;

        if (valueType == typeof(Vector3))
            return Vector3.Lerp((Vector3)val1, (Vector3)val2, t);

        if (valueType == typeof(Color))
            return Color.Lerp((Color)val1, (Color)val2, t);

        Debug.Log("Interpolator.Interpolate: unknown valueType: " + valueType);

        return val1;
    }

    /// <summary>
    /// Accepts exactly int, float, Vector2, Vector3 and Color, matching the branches in
    /// Interpolate.
    /// </summary>
    protected static bool IsTypeSupported(System.Object o)
    {
        if (o is int)
            return true;
        if (o is float)
            return true;
        if (o is Vector2)
            return true;
        if (o is Vector3)
            return true;
        if (o is Color)
            return true;

        Debug.Log("Interpolator.IsTypeSupported: type " + o.GetType() + " not supported");

        return false;
    }
}

/// <summary>
/// Orders keys by ascending time and treats equal times as equal. It casts without checking, so
/// both arguments must be Key.
/// </summary>
internal class KeysComparer : IComparer
{
    public int Compare(object x, object y)
    {
        Key a = (Key)x;
        Key b = (Key)y;
        if (a.time > b.time)
            return 1;
        if (b.time > a.time)
            return -1;
        return 0;
    }
}

public class Key
{
    public float time;

    /// <summary>
    /// Protected, so only subclasses can create keys.
    /// </summary>
    protected Key() { }
}
