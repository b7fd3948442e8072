/*
 * Identifiable item that pairs an effect id with the id of its asset resource; both values can be
 * changed after construction.
 */
using UnityEngine;

namespace BriroTia
{
	public class VisualEffectVO : IIdentifiableItemVO
	{
		private int id;
		private int assetresourceid;
		
		public VisualEffectVO(int id, int assetresourceid)
		{
			this.id = id;
			this.assetresourceid = assetresourceid;
		}
		public int Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}
		public int AssetResourceId
		{
			get
			{
				return assetresourceid;
			}
			set
			{
				assetresourceid = value;
			}
		}
	}
}
