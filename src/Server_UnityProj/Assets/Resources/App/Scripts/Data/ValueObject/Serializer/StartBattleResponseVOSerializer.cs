/*
 * Maps a start-battle response that has no fields. Any non-null IDataObject reads as a new empty
 * response whatever keys it holds, and writing always yields an empty DataObject.
 */
using Zendenor;

namespace BriroTia
{
	public class StartBattleResponseVOSerializer : BaseDataSerializer<StartBattleResponseVO>
	{
		public StartBattleResponseVOSerializer()
		{
		}

		public override StartBattleResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{

				return new StartBattleResponseVO();
			}

			return null;
		}

		public override IDataObject ToIDataObject(StartBattleResponseVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
			}

			return dataObject;
		}
	}
}
