/*
 * Collects collision and trigger reports from Enter and Stay callbacks into public lists.
 * FixedUpdate runs before each physics step, so the lists hold the latest step's contacts.
 */
using UnityEngine;
using System.Collections.Generic;

namespace com.draritec.lib.components {
	class TrackCollisions : MonoBehaviour {
		public List<Collision> collisions = new List<Collision>();
		public List<Collider> triggers = new List<Collider>();
		
		void OnCollisionEnter(Collision info) {
			collisions.Add(info);
		}
		
		void OnCollisionStay(Collision info) {
			collisions.Add(info);
		}
		
		void OnTriggerEnter(Collider trigger) {
			triggers.Add(trigger);
		}
		
		void OnTriggerStay(Collider trigger) {
			triggers.Add(trigger);
		}
		
		void FixedUpdate() {
			// New lists are assigned rather than cleared, so a list reference held elsewhere keeps
			// its old contents.
			collisions = new List<Collision>();
			triggers = new List<Collider>();
		}
	}
}
