/*
 * Empty service response that carries no data beyond its type.
 */
using UnityEngine;

namespace BriroTia
{
	public class WatchLandingResponseVO : IServiceResponseVO
	{		
		public WatchLandingResponseVO()
		{
		}
	}
}
