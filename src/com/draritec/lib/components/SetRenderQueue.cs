using UnityEngine;

namespace com.draritec.lib.components {
	[RequireComponent (typeof(Renderer))] // we need a Renderer to access the shader
	/**
	This component enables the developer to setup render queue levels from the Unity editor 
	without the need to assigning individual materials to queues.
	Note: 
	-Shader property Tags { "Queue"="Transparent" } will be ignored.
	-To assign a different queue number to an individual material setup the queues array length lower 
	than number of materials on the renderer.
	*/
	public class SetRenderQueue : MonoBehaviour 	{
		//This array holds the different render queues for the materials of the renderer.
		public int[] queues;
		
		public GameObject inFrontOfObject;
		public GameObject behindObject;
		
		public int queue = 1;
		
		public bool onUpdate;
		
		private Renderer rendererComponent;
		
		//Use this code in a script on the renderer GameObject to set the render queue level.
		//Initialize the queue setup		
		protected void Start () 		{
			// Reading .material gives this renderer its own material instance, so shared assets
			// are left unchanged.
			rendererComponent = GetComponent <Renderer>();
			SetQueue();
		}
		protected void LateUpdate() 		{
			if(!onUpdate)  return;
			SetQueue();		
		}
		
		private void SetQueue() {
			//Check if renderer is avvailable
			if (rendererComponent == null)
				return;
						//If there is no material available then the queue will not be needed.
			if (rendererComponent.material == null || queues == null)
				return;
			int targetQueue = queue;
			// Example: a neighbour at queue 3000 gives 3001 in front, or 2999 behind.
			if(inFrontOfObject != null) {
				targetQueue = inFrontOfObject.GetComponent<Renderer>().material.renderQueue + 1;
			}
			// Checked last, so behindObject wins when both neighbours are set.
			if(behindObject != null) {
				targetQueue = behindObject.GetComponent<Renderer>().material.renderQueue - 1;
			}
			// Writes only on change, which matters when this runs every LateUpdate.
			if(targetQueue != rendererComponent.material.renderQueue) 
					rendererComponent.material.renderQueue = targetQueue;
			//Now you need to apply the render queue to the renderer queue array.
			for (int i = 0; i < queues.Length; i++)
			{
				//If the queues array is longer than the number of materials in renderer these loops will prevent an overflow
				if (i < rendererComponent.materials.Length) 
				{	
					//Every item of the queues array will be set as render queue for the renderer material queue with the same ID.
					rendererComponent.materials[i].renderQueue = queues[i];
				}
			}
		}
	}
}
