/*
 * A component storing a Ship reference, a power amount and the applyAtThruster flag, which
 * defaults to true.
 */
using UnityEngine;

public class Thruster: MonoBehaviour {
	public Ship ship;
	public float power;
	public bool applyAtThruster = true;

	public void Thrust() {
	}
}
