/*
 * Service request that names a structure template and carries a convert-missing-resources flag.
 * The constructor sets both values, and both stay changeable through their properties.
 */
using UnityEngine;

namespace BriroTia
{
	public class UpgradeMothershipStructureRequestVO : IServiceRequestVO
	{
		private int structuretemplateid;
		private bool convertmissingresources;
		public UpgradeMothershipStructureRequestVO(int structuretemplateid, bool convertmissingresources)
		{
			this.structuretemplateid = structuretemplateid;
			this.convertmissingresources = convertmissingresources;
		}
		public int StructureTemplateId
		{
			get 
			{
				return structuretemplateid;
			}
			set
			{
				structuretemplateid = value;
			}
		}
		public bool ConvertMissingResources
		{
			get 
			{
				return convertmissingresources;
			}
			set 
			{
				convertmissingresources = value;
			}
		}
	}
}
