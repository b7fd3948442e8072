/*
 * Converts GetAdsRewardResponseVO, which carries a list of crate openings, to and from
 * IDataObject. Each element is handled by a new CrateOpeningVOSerializer, so the list is stored as
 * a list of sub-objects under CratesKey and keeps its order in both directions.
 */
using Zendenor;
using System.Collections.Generic;

namespace BriroTia
{
    public class GetAdsRewardResponseVOSerializer : BaseDataSerializer<GetAdsRewardResponseVO>
    {
        public GetAdsRewardResponseVOSerializer()
        {

        }

        public override GetAdsRewardResponseVO FromIDataObject(IDataObject data)
        {
            if (data != null)
            {
                List<CrateOpeningVO> __Crates = null;
                List<IDataObject> __CratesOs = data.GetDataObjectList(GetAdsRewardResponseVO.CratesKey);

                if (__CratesOs != null)
                {
                    int __CratesCount = __CratesOs.Count;
                    // Capacity is set to the element count in advance. For example, 3 sub-objects
                    // give a list of exactly 3 crates in the same order.
                    __Crates = new List<CrateOpeningVO>(__CratesCount);
                    for (int i = 0; i < __CratesCount; i++)
                    {
                        __Crates.Add(new CrateOpeningVOSerializer().FromIDataObject(__CratesOs[i]));
                    }
                }
                else
                {
                    // When GetDataObjectList returns null, the response gets an empty list
                    // instead, so this path never passes a null list to the constructor.
                    __Crates = new List<CrateOpeningVO>();
                }

                return new GetAdsRewardResponseVO(__Crates);
            }

            return null;
        }

        public override IDataObject ToIDataObject(GetAdsRewardResponseVO data)
        {
            IDataObject o = new DataObject();

            if (data != null)
            {
                List<IDataObject> __CratesOs = new List<IDataObject>();
                for(int i = 0, __CratesCount = data.Crates.Count; i < __CratesCount; i ++)
                {
                    __CratesOs.Add(new CrateOpeningVOSerializer().ToIDataObject(data.Crates[i]));
                }
                // An empty Crates list is still written, as an empty list under the key.
                o.AddDataObjectList(GetAdsRewardResponseVO.CratesKey, __CratesOs);
            }

            return o;
        }
    }
}
