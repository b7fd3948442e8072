/*
 * Converts crate-opening results between CrateOpeningVO and the keyed IDataObject form. Each
 * reward goes through CrateRewardVOSerializer and the crate goes through CrateVOSerializer.
 * Reading a null object yields null, and writing a null value yields an object with no keys added.
 */
using System.Collections.Generic;
using Zendenor;

namespace BriroTia
{
	public class CrateOpeningVOSerializer : BaseDataSerializer<CrateOpeningVO>
	{
		public CrateOpeningVOSerializer()
		{
		}

		public override CrateOpeningVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				List<CrateRewardVO> Rewards = null;
				List<IDataObject> RewardsList = data.GetDataObjectList("Rewards");
				
				if (RewardsList != null)
				{
					int RewardsCount = RewardsList.Count;
					Rewards = new List<CrateRewardVO>(RewardsCount);
					for (int i = 0; i < RewardsCount; i++)
					{
						Rewards.Add(new CrateRewardVOSerializer().FromIDataObject(RewardsList[i]));
					}
				} else
	      		{
					// A missing or null "Rewards" list becomes an empty list, so code using the
					// result never receives a null Rewards.
					Rewards = new List<CrateRewardVO>();
	      		}
				
				CrateVO Crate = new CrateVOSerializer().FromIDataObject(data.GetDataObject("Crate"));
				return new CrateOpeningVO(Rewards, Crate);
			}
			return null;
		}

		public override IDataObject ToIDataObject(CrateOpeningVO data)
		{
			IDataObject dataObject = new Zendenor.DataObject();

			if (data != null)
			{
				List<IDataObject> dataList = new List<IDataObject>();
				// Reads data.Rewards.Count directly, so Rewards must be non-null when writing.
				for (int i = 0, count = data.Rewards.Count; i < count; i++) 
				{
					dataList.Add(new CrateRewardVOSerializer().ToIDataObject(data.Rewards[i]));
				}
				dataObject.AddDataObjectList("Rewards", dataList);
				dataObject.AddDataObject("Crate", new CrateVOSerializer().ToIDataObject(data.Crate));
			}
			return dataObject;
		}
	}
}
