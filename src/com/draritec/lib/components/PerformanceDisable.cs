/*
 * Keeps its GameObject active only while Performance.quality is at most disableOnQualityLevel,
 * checking once in Start and again on every PerformanceChanged event.
 */
using UnityEngine;

namespace com.draritec.lib.components {
	public class PerformanceDisable : MonoBehaviour 
	{
		public int disableOnQualityLevel = 1;

		void Start() 
		{
			Events.Listen("PerformanceChanged", OnPerformanceChange, false);
			OnPerformanceChange();
		}
		
		void OnDestroy() 
		{
			Events.Forget("PerformanceChanged", OnPerformanceChange);
		}
		
		void OnPerformanceChange() 
		{
			gameObject.SetActive(Performance.quality <= disableOnQualityLevel);
		}
	}
}
