/*
 * Converts GetShopOfferServiceResponseVO to and from IDataObject. Its "Crates" list is mapped
 * element by element through CrateOpeningVOSerializer in both directions.
 */
using Zendenor;
using System.Collections.Generic;

namespace BriroTia
{
	public class GetShopOfferServiceResponseVOSerializer : BaseDataSerializer<GetShopOfferServiceResponseVO>
	{
		public GetShopOfferServiceResponseVOSerializer()
		{
		}

		override public GetShopOfferServiceResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				List<CrateOpeningVO> crates = null;
				List<IDataObject> cratesUnmapped = data.GetDataObjectList("Crates");
				// A missing "Crates" list reads as an empty list rather than null, so the VO built
				// here always holds a list.
				if (cratesUnmapped != null)
				{
					int cratesUnmappedCount = cratesUnmapped.Count;
					crates = new List<CrateOpeningVO>(cratesUnmappedCount);
					for (int i = 0; i < cratesUnmappedCount; ++i)
					{
						// A fresh serializer is used per element, and order is kept, so entry i of
						// the object list becomes crates[i].
						crates.Add(new CrateOpeningVOSerializer().FromIDataObject(cratesUnmapped[i]));
					}
				}
				else
				{
					crates = new List<CrateOpeningVO>();
				}


				return new GetShopOfferServiceResponseVO(crates);
			}

			return null;
		}

		override public IDataObject ToIDataObject(GetShopOfferServiceResponseVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
				List<IDataObject> cratesMapped = new List<IDataObject>();
				// data.Crates must be non-null here, or Count throws. An empty list writes an
				// empty "Crates" entry.
				int cratesCount = data.Crates.Count;
				for (int i = 0; i < cratesCount; ++i)
				{
					cratesMapped.Add(new CrateOpeningVOSerializer().ToIDataObject(data.Crates[i]));
				}
				dataObject.AddDataObjectList("Crates", cratesMapped);

			}

			return dataObject;
		}
	}
}
