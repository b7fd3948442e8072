/*
 * Converts HeroesChangedMessageResponseVO to and from IDataObject. Its "Heroes" list is mapped one
 * element at a time, in order, through UserHeroVOSerializer.
 */
using Zendenor;
using System.Collections.Generic;

namespace BriroTia
{
	public class HeroesChangedMessageResponseVOSerializer : BaseDataSerializer<HeroesChangedMessageResponseVO>
	{
		public HeroesChangedMessageResponseVOSerializer()
		{
		}

		override public HeroesChangedMessageResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				List<UserHeroVO> heroes = null;
				List<IDataObject> heroesUnmapped = data.GetDataObjectList("Heroes");
				// An absent "Heroes" list reads as an empty list, so the VO built here always
				// holds a list.
				if (heroesUnmapped != null)
				{
					int heroesUnmappedCount = heroesUnmapped.Count;
					heroes = new List<UserHeroVO>(heroesUnmappedCount);
					for (int i = 0; i < heroesUnmappedCount; ++i)
					{
						heroes.Add(new UserHeroVOSerializer().FromIDataObject(heroesUnmapped[i]));
					}
				}
				else
				{
					heroes = new List<UserHeroVO>();
				}


				return new HeroesChangedMessageResponseVO(heroes);
			}

			return null;
		}

		override public IDataObject ToIDataObject(HeroesChangedMessageResponseVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
				List<IDataObject> heroesMapped = new List<IDataObject>();
				// data.Heroes must be non-null, or Count throws. Each hero is written with a fresh
				// UserHeroVOSerializer, keeping list order.
				int heroesCount = data.Heroes.Count;
				for (int i = 0; i < heroesCount; ++i)
				{
					heroesMapped.Add(new UserHeroVOSerializer().ToIDataObject(data.Heroes[i]));
				}
				dataObject.AddDataObjectList("Heroes", heroesMapped);

			}

			return dataObject;
		}
	}
}
