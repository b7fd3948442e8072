using UnityEngine;
using ZenPulse;

namespace BriroTia
{
	public class WatchLandingResponseVO : IServiceResponseVO
	{		
		public WatchLandingResponseVO()
		{
		}
	}
}
