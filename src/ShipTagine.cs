/*
 * A ship variant that spins its gunspin model every frame, thrusts in three axes from two sticks,
 * and fires in timed bursts. Fire checks the cooldown, plays the TagineFire animation and queues
 * spinGunShots delayed FireSpinGun calls through Delays. OnDestroy hands that same callback to
 * Delays.Forget.
 */
using UnityEngine;
using com.draritec.lib;

public class ShipTagine: Ship {
	public GameObject gunspin;
	public float gunSpinSpeed;
	public float spinGunDelay;
	public int spinGunShots;
	public float gunSpinCooldown;
	float gunSpinReadyAt;

	protected override void Start() {
		style = Style.Tagine;

		base.Start();
	}

	protected override void Update() {
		gunspin.transform.Rotate(Vector3.up *gunSpinSpeed*Time.deltaTime );
		base.Update();
	}

	protected override void FixedUpdate() {

		if (!controlsActive) {
			return;
		}

		float moveX = ControllerInput.GetAxis( controllerID, ControllerInput.Axis.LeftStickX );
		float moveY = ControllerInput.GetAxis( controllerID, ControllerInput.Axis.LeftStickY );
		float moveZ = ControllerInput.GetAxis( controllerID, ControllerInput.Axis.RightStickY );

		// Left stick Y drives z and right stick Y drives y; with thrustForce 10, full left stick
		// up gives force (0, 0, 10).
		Vector3 force = new Vector3( moveX, moveZ, moveY ) * thrustForce;
		body.AddForce( force, ForceMode.Force );
	}

	protected override void Fire() {
		if (!controlsActive) {
            return;
        }

		if (Time.time < gunSpinReadyAt) {
			return;
		}

		// Set before queueing the shots, so presses within gunSpinCooldown add no new burst.
		gunSpinReadyAt = Time.time + gunSpinCooldown;

		GetComponent<Animation>().Play("TagineFire");

		for (int i = 0; i < spinGunShots; ++i) {
			// Shot i lands at 0.2 + spinGunDelay * i seconds; with spinGunDelay 0.1 and 3 shots,
			// that is 0.2, 0.3 and 0.4.
			Delays.Invoke(FireSpinGun, 0.2f + spinGunDelay * i);
		}
	}

	protected void FireSpinGun() {
		guns[0].Fire();
	}

	public override void SetPlayer(Player player) {
		base.SetPlayer(player);
	}

	public void OnDestroy() {
		Delays.Forget(FireSpinGun);
	}
}
