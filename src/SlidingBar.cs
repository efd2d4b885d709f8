/*
 * Lays out a row of instantiated prefabs under a generated "slider center" transform and slides
 * that transform along local x. Rotate moves it freely from drag input, while Grab picks a slot 20
 * units wide that FixedUpdate then animates toward. GetIndex converts the current x back into a
 * slot index. Init must run first, since it creates slider and tran.
 */
using UnityEngine;

public class SlidingBar : MonoBehaviour
{
	private int			maxPos;
	private int			prefs;
	private Transform[]tran;
	public bool			grab;
	private int			destMove;
	private bool		rightMove;
	private Transform	slider;
	private float		xMove;
	private int			actualPosition;
 
 	private int			space = 20;
   
	public	void Init(Transform[] prefabs, Vector3 startPos, Vector3 startRot)
	{
		// Integer division: a screen 800 wide gives 800/20/2 = 20, so Rotate turns 20 pixels of
		// drag into 1 unit of movement.
		xMove=Screen.width/space/2;
		tran = new Transform[prefabs.Length];
		
		GameObject slideres = new GameObject("slider center");
		slider = slideres.transform;
		slider.parent = transform;
		slider.localPosition = startPos;
		slider.localEulerAngles = Vector3.zero;
		
		tran[0] = (Transform)Instantiate(prefabs[0]);
		tran[0].parent		= slideres.transform;
		tran[0].localPosition	= Vector3.zero;
		tran[0].localEulerAngles = startRot;
		Vector3 lastPos	= tran[0].localPosition;
		
		prefs = prefabs.Length;
		for(int write = 1; write < prefs; write++)
		{
			// Each extra item moves the centre 20 units right while the item sits 20 units further
			// left, so items are spaced 20 apart.
			slider.Translate(new Vector3(space,0,0));
			
			tran[write] = (Transform)Instantiate(prefabs[write]);
			tran[write].parent		= slideres.transform;
			tran[write].localEulerAngles = startRot;
			lastPos = new Vector3(lastPos.x-space,lastPos.y,lastPos.z);
			tran[write].localPosition = lastPos;
		}
	
		maxPos=(int)slider.localPosition.x+10;
		
		SetActive(false);
	}
	
	public void SetActive(bool active) 
	{
		slider.gameObject.SetActiveRecursively(active);
	}
	
	public	void Rotate(float move)
	{
		move/=xMove;
		float le = slider.localPosition.x;
		float lel= le+move;
		
		// Movement is clamped between -10 and maxPos, half a slot beyond the end positions.
		if(lel<-10)
			lel=-10;

		if(lel>maxPos)
			lel=maxPos;

		slider.localPosition=new Vector3(lel,slider.localPosition.y,slider.localPosition.z);
	}

	public void Grab(int index)
	{
		// A jump of more than one slot from the current index is replaced by the current index.
		if(Mathf.Abs(index - GetIndex()) > 1)
			index = GetIndex();
		
		int p = index * 20;
		
		// index can't escape from the bounds.
		if(p > maxPos || p < -10)
		{
			index = GetIndex();
			p = index * 20;
		}
		
		actualPosition = index;
		grab = true;
		destMove = p;
		// rightMove means the slider lies right of its target, so FixedUpdate moves it toward
		// negative x.
		if(slider.localPosition.x > destMove)
		   rightMove = true;
		else
			rightMove = false;
	}
	
	
	private void FixedUpdate()
	{	
		if(grab && !rightMove)
		{
			// It moves 40 units per second and snaps once within 1 unit. grab is cleared on the
			// first step where no move is needed.
			if(slider.localPosition.x + 0.01f < destMove)
			{
				if(destMove - slider.localPosition.x < 1)
				{
					slider.localPosition = new Vector3(destMove, slider.localPosition.y, slider.localPosition.z);
					return;
				}

				slider.Translate( 40 * Time.fixedDeltaTime, 0 ,0);
				return;
			}
		}
		
		if(grab && rightMove)
		{
			if(slider.localPosition.x - 0.01f > destMove)
			{
				if(slider.localPosition.x - destMove < 1)
				{
					slider.localPosition = new Vector3(destMove, slider.localPosition.y, slider.localPosition.z);
					return;
				}

				slider.Translate(-40 * Time.fixedDeltaTime, 0 ,0);
				return;
			}
		}
		
		if(grab) {
			grab = false;
			return;
		}
	}

	public int GetIndex()
	{
		if(grab)
			return actualPosition;
		
		// Rounds to the nearest slot: x = 35 gives (35 + 10) / 20 = 2. At maxPos the result equals
		// tran.Length and is pulled back to the last slot.
		int res =(int)((slider.localPosition.x + 10)/20);
		
		// legtetejen van
		if(res==tran.Length)
			res--;
		
		return res;
	}
	
	public int GetCount()
	{
		return tran.Length;
	}
}
