/*
 * Maps a message holding one CrownCrateInfosVO under "CrownCrateInfos", delegating the nested
 * object to CrownCrateInfosVOSerializer in both directions.
 */
using Zendenor;

namespace BriroTia
{
	public class CrownCrateChangedMessageResponseVOSerializer : BaseDataSerializer<CrownCrateChangedMessageResponseVO>
	{
		public CrownCrateChangedMessageResponseVOSerializer()
		{
		}

		public override CrownCrateChangedMessageResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				CrownCrateInfosVO CrownCrateInfos = new CrownCrateInfosVOSerializer().FromIDataObject(data.GetDataObject("CrownCrateInfos"));
				return new CrownCrateChangedMessageResponseVO(CrownCrateInfos);
			}
			return null;
		}

		public override IDataObject ToIDataObject(CrownCrateChangedMessageResponseVO data)
		{
			IDataObject dataObject = new Zendenor.DataObject();

			if (data != null)
			{
				// The key is added even for a null CrownCrateInfos, holding whatever
				// CrownCrateInfosVOSerializer returns for null.
				dataObject.AddDataObject("CrownCrateInfos", new CrownCrateInfosVOSerializer().ToIDataObject(data.CrownCrateInfos));
			}
			return dataObject;
		}
	}
}
