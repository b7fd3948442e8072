/*
 * Converts GetMothershipDataResponseVO to and from IDataObject. Its single field goes through
 * MothershipVOSerializer and is nested under the "Mothership" key. Null input reads as null and
 * writes as an empty DataObject.
 */
using Zendenor;

namespace BriroTia
{
	public class GetMothershipDataResponseVOSerializer : BaseDataSerializer<GetMothershipDataResponseVO>
	{
		public GetMothershipDataResponseVOSerializer()
		{
		}

		override public GetMothershipDataResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				MothershipVO mothership = new MothershipVOSerializer().FromIDataObject(data.GetDataObject("Mothership"));


				return new GetMothershipDataResponseVO(mothership);
			}

			return null;
		}

		override public IDataObject ToIDataObject(GetMothershipDataResponseVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
				// The child object is built by the same serializer type that reads it back, so the
				// two directions share one layout.
				dataObject.AddDataObject("Mothership", new MothershipVOSerializer().ToIDataObject(data.Mothership));

			}

			return dataObject;
		}
	}
}
