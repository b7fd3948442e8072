/*
 * Converts ResourcesResponseVO to and from IDataObject. The two nested ResourcesVO values, current
 * and maximum, go through ResourcesVOSerializer under separate keys. The scalar fields default to
 * 0 or false when absent, and the Reason enum is stored as its int value.
 */
namespace BriroTia
{
	using Zendenor;

	public class ResourcesResponseVOSerializer: BaseDataSerializer<ResourcesResponseVO>
	{
		public ResourcesResponseVOSerializer()
		{
		}

		public override ResourcesResponseVO FromIDataObject(IDataObject data)
		{

			if( data != null )
			{

				// A new ResourcesVOSerializer is built for each nested object. The keys
				// ResourcesVO and MaxResourcesVO must stay matched between the read and write
				// sides, or current and maximum would trade places.
				ResourcesVO resourcesVO = new ResourcesVOSerializer().FromIDataObject(data.GetDataObject("ResourcesVO"));

				ResourcesReason reason;
				int reasonInt;
				if( data.ContainsKey( "Reason" ) && data.GetInt( "Reason" ).HasValue )
				{
					reasonInt = (data.GetInt( "Reason" ).Value);
				}
				else
				{
					reasonInt = (0);
				}
				// The cast is unchecked, so any stored int is accepted, and a missing Reason
				// becomes (ResourcesReason)0.
				reason = (ResourcesReason) reasonInt;

				int id;
				if( data.ContainsKey( "Id" ) && data.GetInt( "Id" ).HasValue )
				{
					id = (data.GetInt( "Id" ).Value);
				}
				else
				{
					id = (0);
				}

				ResourcesVO maxResourcesVO = new ResourcesVOSerializer().FromIDataObject(data.GetDataObject("MaxResourcesVO"));

				bool firstHCSpent;
				if( data.ContainsKey( "FirstHCSpent" ) && data.GetBoolean( "FirstHCSpent" ).HasValue )
				{
					firstHCSpent = (data.GetBoolean( "FirstHCSpent" ).Value);
				}
				else
				{
					firstHCSpent = (false);
				}

				return new ResourcesResponseVO( resourcesVO,
													  reason,
													  id,
													  maxResourcesVO,
													  firstHCSpent );
			}


			return null;
		}

		public override IDataObject ToIDataObject(ResourcesResponseVO data)
		{
			IDataObject result = new DataObject();

			if( data != null )
			{
				result.AddDataObject("ResourcesVO", new ResourcesVOSerializer().ToIDataObject(data.ResourcesVO));
				result.AddInt("Reason", (int)data.Reason);
				result.AddInt("Id", data.Id);
				result.AddDataObject("MaxResourcesVO", new ResourcesVOSerializer().ToIDataObject(data.MaxResourcesVO));
				result.AddBoolean("FirstHCSpent", data.FirstHCSpent);

			}

			return result;
		}
	}
}
