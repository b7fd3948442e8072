/*
 * Service response holding the MothershipVO returned for an upgrade; the reference is set once and
 * is read-only.
 */
using UnityEngine;

namespace BriroTia
{
	public class UpgradeMothershipStructureResponseVO : IServiceResponseVO
	{		
		private readonly MothershipVO mothership;
			
		public UpgradeMothershipStructureResponseVO(MothershipVO mothership)
		{
			this.mothership = mothership;
		}
		
		public MothershipVO Mothership 
		{ 
			get { return mothership; } 
		}
	}
}
