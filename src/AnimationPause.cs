/*
 * Freezes an Animation by disabling its enabled states, then re-enables exactly those states on
 * resume, so states that were off before the pause stay off. Pause must come before Resume because
 * the saved name list is what links the two calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationPause 
{
    Animation myAnimation;
    bool isPaused;
    List<string> states = new List<string>();

    public AnimationPause (Animation a)
    {
        myAnimation = a;
    }

	public void Pause ()
	{
		isPaused = true;
        foreach (AnimationState state in myAnimation)
        {
            if (state.enabled)
            {
                // Names are kept rather than state objects, and Resume looks each state up again
                // by name.
                states.Add(state.name);
                state.enabled = false;
            }
        }
	}

	public void Resume ()
	{
		isPaused = false;
		foreach(var state in states)
            myAnimation[state].enabled = true;
        states.Clear();
	}

    public void Pause(bool pause)
    {
        if (pause)
            Pause();
        else
            Resume();
    }

	public bool IsPaused
	{
		get
		{
			return isPaused;
		}
	}

}
