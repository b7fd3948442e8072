using UnityEngine;

namespace BriroTia
{
	/**
	 * Used to get the resource collected infos 
	 */
	public class CollectedResourcesInfo 
	{
		/// <summary>
		/// Position, type and amount of one resource collection, carried together as one value.
		/// </summary>
		public Vector3 position;
		public ResourceType resourceType;
		public ResourcesVO delta;
	}
}
