/*
 * Reads and writes a start-battle request whose only content is the integer list under Heroes.
 * Null input reads as null, and null data is written as an empty DataObject.
 */
using Zendenor;
using System.Collections.Generic;

namespace BriroTia
{
	public class StartBattleRequestVOSerializer : BaseDataSerializer<StartBattleRequestVO>
	{
		public StartBattleRequestVOSerializer()
		{
		}

		public override StartBattleRequestVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				List<int> Heroes_list = data.GetIntList("Heroes");

				return new StartBattleRequestVO(Heroes_list);
			}

			return null;
		}

		public override IDataObject ToIDataObject(StartBattleRequestVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
				dataObject.AddIntList("Heroes", data.Heroes);
			}

			return dataObject;
		}
	}
}
