/*
 * Converts ShopDataVO to and from IDataObject. The Offer object goes through OfferVOSerializer,
 * and each entry of the Packs list goes through PackVOSerializer, keeping the list order in both
 * directions.
 */
namespace BriroTia
{
	using System.Collections.Generic;
	using Zendenor;

	public class ShopDataVOSerializer: BaseDataSerializer<ShopDataVO>
	{
		public ShopDataVOSerializer()
		{
		}

		public override ShopDataVO FromIDataObject(IDataObject data)
		{

			if( data != null )
			{

				OfferVO offer = new OfferVOSerializer().FromIDataObject(data.GetDataObject("Offer"));

				List<PackVO> packs = null;

				List<IDataObject> packsDataList = data.GetDataObjectList("Packs");
				// An absent Packs list becomes an empty list, so this path never builds the VO
				// with a null packs list. The list is sized to the element count when present.
				if(packsDataList != null)
				{
					PackVOSerializer serializer = new PackVOSerializer();

					int count = packsDataList.Count;
					packs = new List<PackVO>( count );

					// COLLECTION
					for( int i = 0; i < count; i++ )
					{

						packs.Add(serializer.FromIDataObject(packsDataList[i]));

					}
				}
				else
				{
					packs = new List<PackVO>();
				}

				return new ShopDataVO( offer, packs );
			}


			return null;
		}

		public override IDataObject ToIDataObject(ShopDataVO data)
		{
			IDataObject result = new DataObject();

			if( data != null )
			{
				result.AddDataObject("Offer", new OfferVOSerializer().ToIDataObject(data.Offer));
				
				List<IDataObject> packsDataList = new List<IDataObject>();

				for( int i = 0, count = data.Packs.Count; i < count; i++ )
				{
					// Unlike the read side, which reuses one instance, writing builds a new
					// PackVOSerializer for each pack.
					packsDataList.Add(new PackVOSerializer().ToIDataObject(data.Packs[i]));
				}

				result.AddDataObjectList("Packs", packsDataList);
			}

			return result;
		}
	}
}
