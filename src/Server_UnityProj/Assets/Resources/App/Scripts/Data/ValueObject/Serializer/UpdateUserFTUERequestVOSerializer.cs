/*
 * Maps a request holding one int, Index, to and from an IDataObject. A missing or null Index reads
 * as 0, so the empty object written from null data reads back as Index 0.
 */
using Zendenor;

namespace BriroTia
{
	public class UpdateUserFTUERequestVOSerializer : BaseDataSerializer<UpdateUserFTUERequestVO>
	{
		public UpdateUserFTUERequestVOSerializer()
		{
		}

		public override UpdateUserFTUERequestVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				int Index_data = data.ContainsKey("Index") ? data.GetInt("Index") ?? 0 : 0;

				return new UpdateUserFTUERequestVO(Index_data);
			}

			return null;
		}

		public override IDataObject ToIDataObject(UpdateUserFTUERequestVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
				dataObject.AddInt("Index", data.Index);
			}

			return dataObject;
		}
	}
}
