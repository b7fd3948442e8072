using Zendenor;

namespace BriroTia
{
	/// <summary>
	/// Maps a request carrying one int SlotIndex between DiscardQuestServiceRequestVO and
	/// IDataObject.
	/// </summary>
	public class DiscardQuestServiceRequestVOSerializer : BaseDataSerializer<DiscardQuestServiceRequestVO>
	{
		public DiscardQuestServiceRequestVOSerializer()
		{
		}

		public override DiscardQuestServiceRequestVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				// SlotIndex reads as 0 when the key is absent or null, so missing data selects
				// slot 0.
				int SlotIndex = data.ContainsKey("SlotIndex") && data.GetInt("SlotIndex") != null ? (int) data.GetInt("SlotIndex") : 0;
				return new DiscardQuestServiceRequestVO(SlotIndex);
			}
			return null;
		}

		public override IDataObject ToIDataObject(DiscardQuestServiceRequestVO data)
		{
			IDataObject dataObject = new Zendenor.DataObject();

			if (data != null)
			{
				dataObject.AddInt("SlotIndex", data.SlotIndex);
			}
			return dataObject;
		}
	}
}
