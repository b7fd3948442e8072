/*
 * Maps a request carrying an int Type, a string Token and an int Value between
 * CheatServiceRequestVO and IDataObject.
 */
using Zendenor;

namespace BriroTia
{
	public class CheatServiceRequestVOSerializer : BaseDataSerializer<CheatServiceRequestVO>
	{
		public CheatServiceRequestVOSerializer()
		{
		}

		public override CheatServiceRequestVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				// Type stays a plain int here rather than an enum. Type and Value default to 0
				// when absent or null, while Token is kept as GetString returns it.
				int Type = data.ContainsKey("Type") && data.GetInt("Type") != null ? (int) data.GetInt("Type") : 0;
				string Token = data.GetString("Token");
				int Value = data.ContainsKey("Value") && data.GetInt("Value") != null ? (int) data.GetInt("Value") : 0;
				return new CheatServiceRequestVO(Type, Token, Value);
			}
			return null;
		}

		public override IDataObject ToIDataObject(CheatServiceRequestVO data)
		{
			IDataObject dataObject = new Zendenor.DataObject();

			if (data != null)
			{
				dataObject.AddInt("Type", data.Type);
				dataObject.AddString("Token", data.Token);
				dataObject.AddInt("Value", data.Value);
			}
			return dataObject;
		}
	}
}
