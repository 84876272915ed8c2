using UnityEngine;

namespace com.draritec.lib.components {
	/// <summary>
	/// Edits the shared materials, so every renderer using them changes too.
	/// </summary>
	[RequireComponent (typeof(Renderer))] // we need a Renderer to access the shader
	/**
 	This component enables the developer to setup the shared render queue from the Unity editor.
 	
 	 Usage on animated objects
	-------------------------
	Animated objects with multiple materials will fail because if the renderer use more than one material 
	the animation will be ignored by the editor. 
	In this case the queue function is broken. You must define a shared material to get a working queue function.
	 */
	public class SetSharedRenderQueue : MonoBehaviour 	{
		public int queue = 1;
		
		public int[] queues;
		
		
		
		/// <summary>
		/// Runs once; later queue edits take effect only on the next Start.
		/// </summary>
		protected void Start () 		{
			if(!GetComponent<Renderer>()) return;
			if(!GetComponent<Renderer>().sharedMaterial) return;
			// A null queues array skips even the single queue.
			if(queues == null) return;
			
			// Sets the queue of the first shared material only.
			GetComponent<Renderer>().sharedMaterial.renderQueue = queue;
			for (int i = 0; i < queues.Length; i++)
			{
				// Entries beyond the material count are ignored.
				if (i < GetComponent<Renderer>().sharedMaterials.Length) 
				{	
					GetComponent<Renderer>().sharedMaterials[i].renderQueue = queues[i];
				}
			}
		}
	}
}
