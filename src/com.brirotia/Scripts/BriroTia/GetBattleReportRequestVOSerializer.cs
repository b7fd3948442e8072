/*
 * Converts the field-less GetBattleReportRequestVO to and from IDataObject. Reading turns a
 * non-null object into a new empty request and null into null. Writing always yields a DataObject
 * with no keys.
 */
using Zendenor;

namespace BriroTia
{
    public class GetBattleReportRequestVOSerializer : BaseDataSerializer<GetBattleReportRequestVO>
    {
        public GetBattleReportRequestVOSerializer()
        {

        }
        public override GetBattleReportRequestVO FromIDataObject(IDataObject data)
        {
            if (data != null)
            {
                return new GetBattleReportRequestVO();
            }

            return null;
        }

		public override IDataObject ToIDataObject(GetBattleReportRequestVO data)
		{
			IDataObject o = new DataObject();

			if (data != null)
			{
			}

			return o;
		}
	}
}
