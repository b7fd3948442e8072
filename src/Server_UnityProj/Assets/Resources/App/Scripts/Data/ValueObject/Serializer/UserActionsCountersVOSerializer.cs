/*
 * Converts six int counters of user actions to and from an IDataObject: multiplayer wins,
 * operation wins, completed quests, opened crates, collected cards and destroyed buildings. Each
 * counter uses one key with the same name as its property.
 */
using Zendenor;

namespace BriroTia
{
	public class UserActionsCountersVOSerializer : BaseDataSerializer<UserActionsCountersVO>
	{
		public UserActionsCountersVOSerializer()
		{
		}

		public override UserActionsCountersVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				// Each counter is read on its own and defaults to 0 when its key is missing or
				// GetInt yields null. For example, an object holding only CratesOpenedAmount 5
				// gives 5 for that counter and 0 for the other five.
				int MultiplayerWonAmount_data = data.ContainsKey("MultiplayerWonAmount") ? data.GetInt("MultiplayerWonAmount") ?? 0 : 0;
				int OperationsWonAmount_data = data.ContainsKey("OperationsWonAmount") ? data.GetInt("OperationsWonAmount") ?? 0 : 0;
				int QuestsCompletedAmount_data = data.ContainsKey("QuestsCompletedAmount") ? data.GetInt("QuestsCompletedAmount") ?? 0 : 0;
				int CratesOpenedAmount_data = data.ContainsKey("CratesOpenedAmount") ? data.GetInt("CratesOpenedAmount") ?? 0 : 0;
				int CardsCollectedAmount_data = data.ContainsKey("CardsCollectedAmount") ? data.GetInt("CardsCollectedAmount") ?? 0 : 0;
				int BuildingsDestroyedAmount_data = data.ContainsKey("BuildingsDestroyedAmount") ? data.GetInt("BuildingsDestroyedAmount") ?? 0 : 0;

				return new UserActionsCountersVO(MultiplayerWonAmount_data, OperationsWonAmount_data, QuestsCompletedAmount_data, CratesOpenedAmount_data, CardsCollectedAmount_data, BuildingsDestroyedAmount_data);
			}

			return null;
		}

		public override IDataObject ToIDataObject(UserActionsCountersVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
				// The keys written here must match the keys read above letter for letter, or the
				// value reads back as 0 without any error.
				dataObject.AddInt("MultiplayerWonAmount", data.MultiplayerWonAmount);
				dataObject.AddInt("OperationsWonAmount", data.OperationsWonAmount);
				dataObject.AddInt("QuestsCompletedAmount", data.QuestsCompletedAmount);
				dataObject.AddInt("CratesOpenedAmount", data.CratesOpenedAmount);
				dataObject.AddInt("CardsCollectedAmount", data.CardsCollectedAmount);
				dataObject.AddInt("BuildingsDestroyedAmount", data.BuildingsDestroyedAmount);
			}

			return dataObject;
		}
	}
}
