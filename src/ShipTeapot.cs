/*
 * A ship variant that sets its style to Teapot before base start-up and forwards its other
 * lifecycle and player calls to Ship.
 */
using UnityEngine;
using System.Collections.Generic;
using com.draritec.lib;

public class ShipTeapot: Ship {
	public List<Thruster> thrusters;

	protected override void Start() {
		style = Style.Teapot;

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
