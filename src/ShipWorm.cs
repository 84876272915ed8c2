/*
 * A ship variant that sets the Worm style and uses the Rigidbody on its child named Head as its
 * physics body.
 */
using UnityEngine;
using com.draritec.lib;

public class ShipWorm: Ship {

	protected override void Awake() {
		base.Awake();

		// Runs after base.Awake, so this assignment replaces any body the base has set.
		body = this.gameObject.FindChild("Head").GetComponent<Rigidbody>();
	}

	protected override void Start() {
		style = Style.Worm;

		base.Start();
	}

	protected override void Update() {
		base.Update();
	}

	protected override void FixedUpdate() {
		base.FixedUpdate();
	}

	public override void SetPlayer(Player player) {
		base.SetPlayer(player);
	}
}
