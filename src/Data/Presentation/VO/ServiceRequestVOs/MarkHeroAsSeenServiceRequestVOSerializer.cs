/*
 * Maps a request that carries an integer hero id and a nested UserHeroVO. The nested hero is
 * delegated to UserHeroVOSerializer under the key "Hero".
 */
using Zendenor;
using UnityEngine;

namespace BriroTia
{
	public class MarkHeroAsSeenServiceRequestVOSerializer : BaseDataSerializer<MarkHeroAsSeenServiceRequestVO>
	{
		public MarkHeroAsSeenServiceRequestVOSerializer()
		{
		}
		public override MarkHeroAsSeenServiceRequestVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				int HeroId_result;
				// An absent or valueless "HeroId" becomes 0.
				if (data.ContainsKey("HeroId") && data.GetInt("HeroId").HasValue)
				{
					HeroId_result = data.GetInt("HeroId").Value;
				}
				else
				{
					HeroId_result = 0;
				}
				 	// Whatever GetDataObject returns for "Hero", null included, is handed to
				 	// UserHeroVOSerializer, which decides the result.
				 	UserHeroVO Hero_result = new UserHeroVOSerializer().FromIDataObject(data.GetDataObject("Hero"));

				
				return new MarkHeroAsSeenServiceRequestVO(HeroId_result, Hero_result);
			}
			return null;
		}
		public override IDataObject ToIDataObject(MarkHeroAsSeenServiceRequestVO data)
		{
			IDataObject result = new DataObject();
			if (data != null)
			{
				result.AddInt("HeroId", data.HeroId);
				result.AddDataObject("Hero", new UserHeroVOSerializer().ToIDataObject(data.Hero));
			}
			return result;
		}
	}
}
