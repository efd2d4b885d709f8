/*
 * Turns input into car commands each frame while gameplay has started. Tilt steers when the
 * profile picks Tilt. On non-iPhone platforms, the vertical axis drives forward, back or stop, the
 * horizontal axis torques the car, D destroys it and Q fires the current power-up. Start caches
 * the car and disables the component when no gameplay exists.
 */
using UnityEngine;

public class Control : MonoBehaviour {
	ZombieOne car;

	// Use this for initialization
	void Start ()
	{
		car = GameManager.Car;
		base.enabled = GameManager.Gameplay != null;
	}

	// Update is called once per frame
	void Update ()
	{
		if (GameManager.Gameplay != null) {
			if (GameManager.Gameplay.GameplayStarted && PlayerProfile.Current.ControlType == ControlType.Tilt) {
				// Tilt has a dead zone, so only acceleration beyond ±0.2 torques the car.
				// LandscapeRight flips the sign so the same physical tilt steers the same way.
				float pos = Input.acceleration.y;
				if (Screen.orientation == ScreenOrientation.LandscapeRight)
					pos = -pos;
				if (pos > 0.2f) {
					car.TorqueCar (TorqueMode.LEFT);
				}
				else if (pos < -0.2f) {
					car.TorqueCar (TorqueMode.RIGHT);
				}
			}

		if (Application.platform != RuntimePlatform.IPhonePlayer)
		{
			if ( GameManager.Gameplay != null && GameManager.Gameplay.GameplayStarted) {
			float Axis = Input.GetAxis ("Vertical");

					if (Axis > 0f) 
					{
						// Driving forward also calls UseNitro on every such frame.
						car.Drive (DriveMode.FORWARD);
						if (GameManager.Gameplay.GameplayStarted)
							GameManager.Gameplay.UseNitro ();
					}

					if (Axis < 0f) 
					{
						car.Drive (DriveMode.BACK);
					}

					if (Axis == 0) {
						car.Drive (DriveMode.STOP);
					}
					
					
				}

			if (Application.platform != RuntimePlatform.IPhonePlayer) 
				{
					if ( GameManager.Gameplay != null && GameManager.Gameplay.GameplayStarted) 
					{
						
			
						float flipAxis = Input.GetAxis ("Horizontal");
						if (flipAxis < 0) 
						{
							car.TorqueCar (TorqueMode.LEFT);
						}
						else if (flipAxis > 0) 
						{
							car.TorqueCar (TorqueMode.RIGHT);
						}

						if (Input.GetKeyDown(KeyCode.D))
						{
							GameManager.Gameplay.FinishGameplay (GameplayFinishType.CarDestroyed);
						}
						
						if (Input.GetKeyDown(KeyCode.Q))
						{
							GameManager.Gameplay.ActivateCurrentPowerUp ();
						}
					}
				}
		}
		}
	}

    public void Enable (bool enable)
    {
        enabled = enable;
    }
}
