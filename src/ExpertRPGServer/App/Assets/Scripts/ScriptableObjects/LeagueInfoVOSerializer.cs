/*
 * Converts LeagueInfoVO, made of an Id, a hero list and a nested LeagueVO. Each hero goes through
 * HeroVOSerializer and the league goes through LeagueVOSerializer. The hero list is stored under
 * the key HeroList in both directions.
 */
using System.Collections.Generic;
using Zendenor;
using BriroTia;

namespace BriroTia
{
    public class LeagueInfoVOSerializer : BaseDataSerializer<LeagueInfoVO>
	{
		public override LeagueInfoVO FromIDataObject (IDataObject data)
		{
			if (data != null) {
				int Id = (data.ContainsKey ("Id") && data.GetInt ("Id") != null) ? data.GetInt ("Id").Value : 0;
				List<HeroVO> ListOfHeroVO = null;
				List<IDataObject> ListOfHeroVOObjects = data.GetDataObjectList ("HeroList");
				// An absent hero list becomes an empty list rather than null, so readers of
				// HeroList get a usable list after deserialization.
				if (ListOfHeroVOObjects != null) {
					int ListOfHeroVOSSize = ListOfHeroVOObjects.Count;
					ListOfHeroVO = new List<HeroVO> (ListOfHeroVOSSize);
					for (int i = 0; i < ListOfHeroVOSSize; i++) {
						ListOfHeroVO.Add (new HeroVOSerializer ().FromIDataObject (ListOfHeroVOObjects[i]));
					}
				} else {
					ListOfHeroVO = new List<HeroVO> ();
				}
				BriroTia.LeagueVO League = new LeagueVOSerializer ().FromIDataObject (data.GetDataObject ("League"));
				return new LeagueInfoVO (Id, ListOfHeroVO, League);
			}

			return null;
		}

		public override Zendenor.IDataObject ToIDataObject (LeagueInfoVO data)
		{
			Zendenor.IDataObject dataObject = new Zendenor.DataObject ();
			if (data != null) {
				dataObject.AddInt ("Id", data.Id);
				List<Zendenor.IDataObject> ListOfHeroVOObjects = new List<Zendenor.IDataObject> ();
				// HeroList must be non-null on write because Count is read without a check; each
				// hero keeps its index in the output list.
				for (int i = 0, ListOfHeroVOSSize = data.HeroList.Count; i < ListOfHeroVOSSize; i++) {
					ListOfHeroVOObjects.Add (new HeroVOSerializer ().ToIDataObject (data.HeroList[i]));
				}
				dataObject.AddDataObjectList ("HeroList", ListOfHeroVOObjects);
				dataObject.AddDataObject ("League", new LeagueVOSerializer ().ToIDataObject (data.League));
			}

			return dataObject;
		}
	}
}
