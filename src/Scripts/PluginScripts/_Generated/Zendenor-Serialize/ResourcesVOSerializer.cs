/*
 * Stores a ResourcesVO as a single int list under the key Resources and rebuilds it from that
 * list.
 */
namespace BriroTia
{
	using System.Collections.Generic;
	using Zendenor;

	public class ResourcesVOSerializer: BaseDataSerializer<ResourcesVO>
	{
		public ResourcesVOSerializer()
		{
		}

		public override ResourcesVO FromIDataObject(IDataObject data)
		{

			if( data != null )
			{

				// There is no fallback here. Whatever GetIntList returns, including for a missing
				// key, goes straight into the constructor.
				List<int> resources = data.GetIntList("Resources");

				return new ResourcesVO( resources );
			}


			return null;
		}

		public override IDataObject ToIDataObject(ResourcesVO data)
		{
			IDataObject result = new DataObject();

			if( data != null )
			{
				result.AddIntList("Resources", data.Resources);

			}

			return result;
		}
	}
}
