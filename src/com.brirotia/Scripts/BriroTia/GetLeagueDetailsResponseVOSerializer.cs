/*
 * Converts GetLeagueDetailsResponseVO, a crate list plus three int values, to and from
 * IDataObject. Each crate is handled by a new CrateVOSerializer and stored as an ordered list of
 * sub-objects under CrateListKey. Map width, map height and wall amount use plain int keys that
 * both methods share.
 */
using Zendenor;
using System.Collections.Generic;

namespace BriroTia
{
    public class GetLeagueDetailsResponseVOSerializer : BaseDataSerializer<GetLeagueDetailsResponseVO>
    {
        public GetLeagueDetailsResponseVOSerializer()
        {

        }

        public override GetLeagueDetailsResponseVO FromIDataObject(IDataObject data)
        {
            if (data != null)
            {
                List<CrateVO> __CrateList = null;
                List<IDataObject> __CrateListOs = data.GetDataObjectList(GetLeagueDetailsResponseVO.CrateListKey);

                if (__CrateListOs != null)
                {
                    int __CrateListCount = __CrateListOs.Count;
                    // Capacity is set to the number of sub-objects. Each one is converted in index
                    // order, so 3 stored crates come back as 3 in the same order.
                    __CrateList = new List<CrateVO>(__CrateListCount);
                    for (int i = 0; i < __CrateListCount; i++)
                    {
                        __CrateList.Add(new CrateVOSerializer().FromIDataObject(__CrateListOs[i]));
                    }
                }
                else
                {
                    // A null result from GetDataObjectList is replaced with an empty list, so this
                    // path never passes a null crate list to the constructor.
                    __CrateList = new List<CrateVO>();
                }
                // Each of the three ints falls back to 0 when its key is missing or GetInt yields
                // null. For example, width 20 with no height key reads back as width 20 and height
                // 0.
                int __MapWidth = data.ContainsKey(GetLeagueDetailsResponseVO.MapWidthKey) && data.GetInt(GetLeagueDetailsResponseVO.MapWidthKey).HasValue ? data.GetInt(GetLeagueDetailsResponseVO.MapWidthKey).Value : 0;
                int __MapHeight = data.ContainsKey(GetLeagueDetailsResponseVO.MapHeightKey) && data.GetInt(GetLeagueDetailsResponseVO.MapHeightKey).HasValue ? data.GetInt(GetLeagueDetailsResponseVO.MapHeightKey).Value : 0;
                int __WallAmount = data.ContainsKey(GetLeagueDetailsResponseVO.WallAmountKey) && data.GetInt(GetLeagueDetailsResponseVO.WallAmountKey).HasValue ? data.GetInt(GetLeagueDetailsResponseVO.WallAmountKey).Value : 0;

                return new GetLeagueDetailsResponseVO(__CrateList, __MapWidth, __MapHeight, __WallAmount);
            }

            return null;
        }

        public override IDataObject ToIDataObject(GetLeagueDetailsResponseVO data)
        {
            IDataObject o = new DataObject();

            if (data != null)
            {
                List<IDataObject> __CrateListOs = new List<IDataObject>();
                for(int i = 0, __CrateListCount = data.CrateList.Count; i < __CrateListCount; i ++)
                {
                    __CrateListOs.Add(new CrateVOSerializer().ToIDataObject(data.CrateList[i]));
                }
                // The crate list is written even when empty. The three ints follow, under the same
                // keys the reader checks.
                o.AddDataObjectList(GetLeagueDetailsResponseVO.CrateListKey, __CrateListOs);
                o.AddInt(GetLeagueDetailsResponseVO.MapWidthKey, data.MapWidth);
                o.AddInt(GetLeagueDetailsResponseVO.MapHeightKey, data.MapHeight);
                o.AddInt(GetLeagueDetailsResponseVO.WallAmountKey, data.WallAmount);
            }

            return o;
        }
    }
}
