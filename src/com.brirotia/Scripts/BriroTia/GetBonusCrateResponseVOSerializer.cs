/*
 * Converts GetBonusCrateResponseVO, which carries a list of crate openings, to and from
 * IDataObject. Every element is delegated to a new CrateOpeningVOSerializer and stored as a list
 * of sub-objects under CratesKey, keeping its order.
 */
using Zendenor;
using System.Collections.Generic;

namespace BriroTia
{
    public class GetBonusCrateResponseVOSerializer : BaseDataSerializer<GetBonusCrateResponseVO>
    {
        public GetBonusCrateResponseVOSerializer()
        {

        }

        public override GetBonusCrateResponseVO FromIDataObject(IDataObject data)
        {
            if (data != null)
            {
                List<CrateOpeningVO> __Crates = null;
                List<IDataObject> __CratesOs = data.GetDataObjectList(GetBonusCrateResponseVO.CratesKey);

                if (__CratesOs != null)
                {
                    int __CratesCount = __CratesOs.Count;
                    // Capacity is preset to the count. For example, 4 sub-objects give 4 crates,
                    // each converted in index order.
                    __Crates = new List<CrateOpeningVO>(__CratesCount);
                    for (int i = 0; i < __CratesCount; i++)
                    {
                        __Crates.Add(new CrateOpeningVOSerializer().FromIDataObject(__CratesOs[i]));
                    }
                }
                else
                {
                    // When GetDataObjectList returns null, an empty list is used instead, so this
                    // path never hands a null list to the constructor.
                    __Crates = new List<CrateOpeningVO>();
                }

                return new GetBonusCrateResponseVO(__Crates);
            }

            return null;
        }

        public override IDataObject ToIDataObject(GetBonusCrateResponseVO data)
        {
            IDataObject o = new DataObject();

            if (data != null)
            {
                List<IDataObject> __CratesOs = new List<IDataObject>();
                for(int i = 0, __CratesCount = data.Crates.Count; i < __CratesCount; i ++)
                {
                    __CratesOs.Add(new CrateOpeningVOSerializer().ToIDataObject(data.Crates[i]));
                }
                // An empty Crates list is written as an empty list under the key.
                o.AddDataObjectList(GetBonusCrateResponseVO.CratesKey, __CratesOs);
            }

            return o;
        }
    }
}
