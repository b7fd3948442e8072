/*
 * Converts GetLeagueDetailsRequestVO, which carries a single league id, to and from IDataObject
 * under LeagueIdKey.
 */
using Zendenor;

namespace BriroTia
{
    public class GetLeagueDetailsRequestVOSerializer : BaseDataSerializer<GetLeagueDetailsRequestVO>
    {
        public GetLeagueDetailsRequestVOSerializer()
        {

        }
        public override GetLeagueDetailsRequestVO FromIDataObject(IDataObject data)
        {
            if (data != null)
            {
                // A missing key or a null GetInt result gives league id 0. A stored 0 and an
                // absent id therefore read back the same way.
                int __LeagueId = data.ContainsKey(GetLeagueDetailsRequestVO.LeagueIdKey) && data.GetInt(GetLeagueDetailsRequestVO.LeagueIdKey).HasValue ? data.GetInt(GetLeagueDetailsRequestVO.LeagueIdKey).Value : 0;

                return new GetLeagueDetailsRequestVO(__LeagueId);
            }

            return null;
        }

		public override IDataObject ToIDataObject(GetLeagueDetailsRequestVO data)
		{
			IDataObject o = new DataObject();

			if (data != null)
			{
				// Written under the same key the reader checks.
				o.AddInt(GetLeagueDetailsRequestVO.LeagueIdKey, data.LeagueId);
			}

			return o;
		}
	}
}
