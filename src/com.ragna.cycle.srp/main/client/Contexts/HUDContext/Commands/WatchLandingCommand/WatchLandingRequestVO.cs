/*
 * Empty service request that carries no data beyond its type.
 */
using UnityEngine;

namespace BriroTia
{
	public class WatchLandingRequestVO : IServiceRequestVO
	{
		public WatchLandingRequestVO()
		{
		}
	}
}
