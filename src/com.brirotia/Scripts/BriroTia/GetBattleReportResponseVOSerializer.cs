/*
 * Converts GetBattleReportResponseVO, a list of battle reports, to and from IDataObject. Each
 * report goes through a new BattleReportVOSerializer, and the results are stored as an ordered
 * list of sub-objects under BattleReportsKey.
 */
using Zendenor;
using System.Collections.Generic;

namespace BriroTia
{
    public class GetBattleReportResponseVOSerializer : BaseDataSerializer<GetBattleReportResponseVO>
    {
        public GetBattleReportResponseVOSerializer()
        {

        }

        public override GetBattleReportResponseVO FromIDataObject(IDataObject data)
        {
            if (data != null)
            {
                List<BattleReportVO> __BattleReports = null;
                List<IDataObject> __BattleReportsOs = data.GetDataObjectList(GetBattleReportResponseVO.BattleReportsKey);

                if (__BattleReportsOs != null)
                {
                    int __BattleReportsCount = __BattleReportsOs.Count;
                    // Capacity matches the number of sub-objects. Reports are converted one by one
                    // in index order, so 2 stored reports come back as 2 reports in the same
                    // order.
                    __BattleReports = new List<BattleReportVO>(__BattleReportsCount);
                    for (int i = 0; i < __BattleReportsCount; i++)
                    {
                        __BattleReports.Add(new BattleReportVOSerializer().FromIDataObject(__BattleReportsOs[i]));
                    }
                }
                else
                {
                    // A null result from GetDataObjectList becomes an empty list, so this path
                    // never passes a null list to the constructor.
                    __BattleReports = new List<BattleReportVO>();
                }

                return new GetBattleReportResponseVO(__BattleReports);
            }

            return null;
        }

        public override IDataObject ToIDataObject(GetBattleReportResponseVO data)
        {
            IDataObject o = new DataObject();

            if (data != null)
            {
                List<IDataObject> __BattleReportsOs = new List<IDataObject>();
                for(int i = 0, __BattleReportsCount = data.BattleReports.Count; i < __BattleReportsCount; i ++)
                {
                    __BattleReportsOs.Add(new BattleReportVOSerializer().ToIDataObject(data.BattleReports[i]));
                }
                // The list is written even when BattleReports is empty, giving an empty list under
                // the key.
                o.AddDataObjectList(GetBattleReportResponseVO.BattleReportsKey, __BattleReportsOs);
            }

            return o;
        }
    }
}
