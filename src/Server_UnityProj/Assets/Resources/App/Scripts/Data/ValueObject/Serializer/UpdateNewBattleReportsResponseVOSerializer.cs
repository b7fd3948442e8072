/*
 * Reads and writes a response holding one int, NewBattleReports. A missing or null value reads as
 * 0, and null data is written as an empty DataObject, which therefore reads back as a response
 * with 0.
 */
using Zendenor;

namespace BriroTia
{
	public class UpdateNewBattleReportsResponseVOSerializer : BaseDataSerializer<UpdateNewBattleReportsResponseVO>
	{
		public UpdateNewBattleReportsResponseVOSerializer()
		{
		}

		public override UpdateNewBattleReportsResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				int NewBattleReports_data = data.ContainsKey("NewBattleReports") ? data.GetInt("NewBattleReports") ?? 0 : 0;

				return new UpdateNewBattleReportsResponseVO(NewBattleReports_data);
			}

			return null;
		}

		public override IDataObject ToIDataObject(UpdateNewBattleReportsResponseVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
				dataObject.AddInt("NewBattleReports", data.NewBattleReports);
			}

			return dataObject;
		}
	}
}
