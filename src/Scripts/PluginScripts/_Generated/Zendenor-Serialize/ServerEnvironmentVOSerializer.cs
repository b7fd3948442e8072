/*
 * Converts ServerEnvironmentVO to and from IDataObject. The _id, ApiKey and ApiSecret strings pass
 * through unchanged, and IsPreview falls back to false when it is absent or has no value.
 */
namespace BriroTia
{
	using Zendenor;

	public class ServerEnvironmentVOSerializer: BaseDataSerializer<ServerEnvironmentVO>
	{
		public ServerEnvironmentVOSerializer()
		{
		}

		public override ServerEnvironmentVO FromIDataObject(IDataObject data)
		{

			if( data != null )
			{

				// The id uses the key _id, not the Id used by the int-keyed types here. Both
				// methods must keep that spelling for a round trip to find it.
				string id = data.GetString("_id");
				string apiKey = data.GetString("ApiKey");
				string apiSecret = data.GetString("ApiSecret");

				bool isPreview;
				if( data.ContainsKey( "IsPreview" ) && data.GetBoolean( "IsPreview" ).HasValue )
				{
					isPreview = (data.GetBoolean( "IsPreview" ).Value);
				}
				else
				{
					isPreview = (false);
				}

				return new ServerEnvironmentVO( id,
													  apiKey,
													  apiSecret,
													  isPreview );
			}


			return null;
		}

		public override IDataObject ToIDataObject(ServerEnvironmentVO data)
		{
			IDataObject result = new DataObject();

			if( data != null )
			{
				result.AddString("_id", data.Id);
				result.AddString("ApiKey", data.ApiKey);
				result.AddString("ApiSecret", data.ApiSecret);
				result.AddBoolean("IsPreview", data.IsPreview);

			}

			return result;
		}
	}
}
