/*
 * Lets a crystal break a set time after it is first touched. Collision callbacks count current
 * contacts with the player body and with the front and rear wheels. The first Player or Wheel
 * contact starts DoYourJob, which waits `time` seconds of game time, plays the sound and
 * particles, and hides the crystal by disabling its collider and renderer. Because the crystal
 * vanishes while objects still touch it, it passes its open contact counts to the car and wheel
 * scripts itself. LoadOnCheckpoint restores the crystal and rearms it.
 */
using System.Collections;
using UnityEngine;

public class Crystal : MonoBehaviour
{
	
	public ParticleSystem[] ps;
	
	public float time;
	
	// Sounds
	public Sound sound = new Sound( AudioGroupID.LevelElement );
	
	// Internal variables
	private Transform tran;
	
	private Collider col;
	private Renderer rend;
	
	/// <summary>
	/// These hold the number of open contacts of each kind. wcf and wcb keep the last wheel script
	/// seen, so that script can receive its count later.
	/// </summary>
	private int bodyEnters = 0;
	private int fWheelEnters = 0;
	private int rWheelEnters = 0;
	private WheelColFront wcf;
	private WheelColBack wcb;
	
	/// <summary>
	/// Stays true until the first Player or Wheel contact, so the break coroutine starts only once
	/// per life.
	/// </summary>
	private bool waiting = true;
	
	private void Start()
	{
		tran = transform;
		
		col = collider;
		rend = renderer;
	}
	
	private void OnCollisionEnter( Collision col )
	{
		if ( col.collider.tag.Equals( "Player" ) )
		{
			bodyEnters++;
		}
		
		if ( col.collider.tag.Equals( "Wheel" ) )
		{
			// The rear-wheel script is checked first. A Wheel-tagged object with neither script is
			// not counted.
			WheelColBack wcb = col.gameObject.GetComponent<WheelColBack>();
			if ( wcb != null )
			{
				this.wcb = wcb;
				rWheelEnters++;
			}
			else
			{
				WheelColFront wcf = col.gameObject.GetComponent<WheelColFront>();
				if ( wcf != null )
				{
					this.wcf = wcf;
					fWheelEnters++;
				}
			}
		}
		
		if ( waiting )
		{
			if ( col.collider.tag.Equals( "Wheel" ) || col.collider.tag.Equals( "Player" ) )
			{
				waiting = false;
				StartCoroutine( DoYourJob() );
			}
		}
	}
	
	private void OnCollisionExit( Collision col )
	{
		if ( col.collider.tag.Equals( "Player" ) )
		{
			bodyEnters--;
		}
		
		if ( col.collider.tag.Equals( "Wheel" ) )
		{
			// The same lookup as on entry keeps each count balanced between enter and exit.
			WheelColBack wcb = col.gameObject.GetComponent<WheelColBack>();
			if ( wcb != null )
			{
				rWheelEnters--;
			}
			else
			{
				WheelColFront wcf = col.gameObject.GetComponent<WheelColFront>();
				if ( wcf != null )
				{
					fWheelEnters--;
				}
			}
		}
	}
	
	/// <summary>
	/// The wait uses GameManager.GameTime. For example, with time 0.5 and a start at 10, the loop
	/// ends once game time reaches 10.5.
	/// </summary>
	private IEnumerator DoYourJob()
	{
		float startTime = GameManager.GameTime;
		while ( GameManager.GameTime < startTime + time )
			yield return null;
		
		sound.Play();
		
		foreach ( ParticleSystem p in ps )
			GameManager.Particles.PlayParticles( p, tran.position, tran.rotation );
		
		col.enabled = false;
		rend.enabled = false;
		
		// Each outstanding count is reported and then cleared. For example, two body contacts
		// produce GameManager.Car.CollisionExit(2).
		if ( bodyEnters > 0 )
		{
			GameManager.Car.CollisionExit( bodyEnters );
			bodyEnters = 0;
		}
		
		if ( fWheelEnters > 0 )
		{
			wcf.CollisionExit( fWheelEnters );
			fWheelEnters = 0;
		}
		
		if ( rWheelEnters > 0 )
		{
			wcb.CollisionExit( rWheelEnters );
			rWheelEnters = 0;
		}
	}
	
	/// <summary>
	/// Clears the counts, shows the crystal again and sets waiting, so the next touch starts a new
	/// countdown.
	/// </summary>
	void LoadOnCheckpoint()
	{
		bodyEnters = 0;
		fWheelEnters = 0;
		rWheelEnters = 0;
		
		col.enabled = true;
		rend.enabled = true;
		
		waiting = true;
	}
	
}
