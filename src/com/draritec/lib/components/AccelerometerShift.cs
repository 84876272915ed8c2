/*
 * Offsets a transform's local position and rotation from its starting pose by smoothed device
 * acceleration. Start records that pose and seeds the filter, and each Update blends toward the
 * new reading and rewrites the transform from the recorded pose.
 */
using UnityEngine;

namespace com.draritec.lib.components {
	class AccelerometerShift : MonoBehaviour {
		Vector3 origPos;
		Vector3 origEulers;	
		public float filterFactor = 1.0f;
		public Vector3 movementAmount = new Vector3 (1.0f, 1.0f, 1.0f);
		public Vector3 rotationAmount = new Vector3 (0.0f, 0.0f, 0.0f);
		Vector3 filteredAcceleration = Vector3.zero;

		void Start () {
			origPos = transform.localPosition;
			origEulers = transform.localEulerAngles;
			filteredAcceleration = Vector3.ClampMagnitude(Input.acceleration, 1.0f);
		}
		
		void Update () {
			// Lerp clamps t to 0–1, so with filterFactor 1 and a 0.02 s frame the value moves 2%
			// toward the reading, while a filterFactor times deltaTime of 1 or more gives no
			// smoothing.
			filteredAcceleration = Vector3.Lerp(filteredAcceleration, Input.acceleration, Time.deltaTime * filterFactor);
			filteredAcceleration = Vector3.ClampMagnitude(filteredAcceleration, 1.0f);
			if (movementAmount != Vector3.zero) {
				// Device z drives local y and device y drives local z, and each offset stays
				// within its movementAmount component because the magnitude is clamped to 1.
				transform.localPosition = origPos + new Vector3(movementAmount.x * filteredAcceleration.x, movementAmount.y * filteredAcceleration.z, movementAmount.z * filteredAcceleration.y);
			}
			if (rotationAmount != Vector3.zero) {
				transform.localEulerAngles = origEulers + new Vector3(rotationAmount.x * -filteredAcceleration.y, rotationAmount.y * -filteredAcceleration.z, rotationAmount.z * -filteredAcceleration.x);
			}
		}
	}
}
