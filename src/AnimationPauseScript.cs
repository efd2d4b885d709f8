/*
 * Unity component that wraps AnimationPause for the Animation on this object or its children and
 * exposes it through IPause. Calls made before Start, or when no Animation was found, do nothing
 * and report not paused.
 */
using UnityEngine;

public class AnimationPauseScript: MonoBehaviour, IPause 
{
    Animation myAnimation;

    AnimationPause animationPause;


	void Start ()
	{
        myAnimation = gameObject.GetComponentInChildren(typeof(Animation)) as Animation;
        animationPause = new AnimationPause(myAnimation as Animation);
    }

	public void Pause(bool pause)
	{
        if (myAnimation != null && animationPause!=null)
            animationPause.Pause(pause);
	}

	public bool IsPaused
	{
		get
		{
            return animationPause!=null? animationPause.IsPaused : false;
		}
	}

}
