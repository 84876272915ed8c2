/*
 * Stores a group name and runs in edit mode, and its OnEnable does nothing.
 */
using UnityEngine;

namespace com.draritec.lib.components
{
	[ExecuteInEditMode]
	public class RadioGroup : MonoBehaviour
	{
		public string group = string.Empty;
		
		void OnEnable()
		{

		}
	}
}
