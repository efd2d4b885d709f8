using UnityEngine;
using System.Collections;

[System.Serializable]
public class GUIBlinkingItem
{
	private IGUIBlinkingItem item;
	private float timer;
	private float delay;
	private float blinkSpeed = 2.0f;
	private bool enabled;//of the whole descriptor
	private bool coroutineStarted;
	
	//special
	public GUIBlinkingItemCallback onShow;//executes when delay is over
	
	public GUIBlinkingItem(IGUIBlinkingItem item, float blinkSpeed, float delay)
	{
		this.item = item;
		this.blinkSpeed = blinkSpeed;
		this.delay = delay;
	}
	
	public bool Enabled
	{
		get { return enabled; }
		set
		{
			if(enabled == value)//if don't change state - do nothing
				return;
			
			enabled = value;//save on/off state
			
			//if turned on, but coroutine is not running - start it
			if(enabled && !coroutineStarted)
				GameManager.GUIManager.StartCoroutine(BlinkingItemCoroutine());
			//else just turn it off - coroutine will stop blinking if it is running
		}
	}
	
	/// <summary>
	/// The item is hidden first and only shown once the delay is over, so it never flashes before
	/// the delay ends.
	/// </summary>
	private IEnumerator BlinkingItemCoroutine()
	{
		item.Enabled = false;
		
		if(delay != 0.0f)
			yield return new WaitForSeconds(delay);

		if(enabled)
			item.Enabled = true;
		
		//process onShow callback
		if(onShow != null)
			onShow();
		
		//stop coroutine if it is running already
		if(coroutineStarted)
		{
			yield return null;
			yield break;
		}

		coroutineStarted = true;

		//here blinking really begin
		while(enabled && item.FullyEnabled)
		{
			timer += Time.deltaTime;

			// Alpha swings between 0 and 1; with blinkSpeed 2 one full cycle takes 0.5 seconds.
			item.Alpha = Mathfx.Sin(timer * blinkSpeed * 360.0f) * 0.5f + 0.5f;
			
			yield return null;
		}
		
		coroutineStarted = false;
		yield return null;
	}
}
