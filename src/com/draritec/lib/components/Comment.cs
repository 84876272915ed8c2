/*
 * Holds a text note that is serialized with the object but hidden in the inspector.
 */
using UnityEngine;

namespace com.draritec.lib.components {
	public class Comment : MonoBehaviour 
	{
		[SerializeField]
		[HideInInspector]
		public string comment = string.Empty;
	}
}
