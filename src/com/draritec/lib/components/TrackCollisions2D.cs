/*
 * Appends Collision2D and Collider2D reports from Enter and Stay callbacks. Each FixedUpdate,
 * which Unity runs before the physics step, swaps in fresh empty lists, so they hold only the
 * latest step's contacts.
 */
using UnityEngine;
using System.Collections.Generic;

namespace com.draritec.lib.components {
	class TrackCollisions2D : MonoBehaviour {
		public List<Collision2D> collisions2D = new List<Collision2D>();
		public List<Collider2D> triggers2D = new List<Collider2D>();
		
		void OnCollisionEnter2D(Collision2D info) {
			collisions2D.Add(info);
		}
		
		void OnCollisionStay2D(Collision2D info) {
			collisions2D.Add(info);
		}
		
		void OnTriggerEnter2D(Collider2D trigger) {
			triggers2D.Add(trigger);
		}
		
		void OnTriggerStay2D(Collider2D trigger) {
			triggers2D.Add(trigger);
		}
		
		void FixedUpdate() {
			collisions2D = new List<Collision2D>();
			triggers2D = new List<Collider2D>();
		}
	}
}
