/*
 * Converts SlotVO to and from IDataObject as a flat set of keys: three float coordinates, then
 * building, hero and stone ints, and a float end time. Each numeric field is read only when its
 * key exists and holds a value; otherwise it is 0 or 0f. An empty object therefore yields a slot
 * at the origin with every id and level zero. Writing reads the coordinates through GetX, GetY and
 * GetZ and stores them under X, Y and Z, the keys the reader uses.
 */
namespace BriroTia
{
	using Zendenor;

	public class SlotVOSerializer: BaseDataSerializer<SlotVO>
	{
		public SlotVOSerializer()
		{
		}

		public override SlotVO FromIDataObject(IDataObject data)
		{

			if( data != null )
			{
				float x;
				// The coordinates are read with GetFloat here and written with AddFloat below, so
				// each one stays a float across a round trip.
				if( data.ContainsKey( "X" ) && data.GetFloat( "X" ).HasValue )
				{
					x = (data.GetFloat( "X" ).Value);
				}
				else
				{
					x = (0f);
				}

				float y;
				if( data.ContainsKey( "Y" ) && data.GetFloat( "Y" ).HasValue )
				{
					y = (data.GetFloat( "Y" ).Value);
				}
				else
				{
					y = (0f);
				}

				float z;
				if( data.ContainsKey( "Z" ) && data.GetFloat( "Z" ).HasValue )
				{
					z = (data.GetFloat( "Z" ).Value);
				}
				else
				{
					z = (0f);
				}

				int buildingId;
				if( data.ContainsKey( "BuildingId" ) && data.GetInt( "BuildingId" ).HasValue )
				{
					buildingId = (data.GetInt( "BuildingId" ).Value);
				}
				else
				{
					buildingId = (0);
				}

				int id;
				if( data.ContainsKey( "Id" ) && data.GetInt( "Id" ).HasValue )
				{
					id = (data.GetInt( "Id" ).Value);
				}
				else
				{
					id = (0);
				}

				int level;
				if( data.ContainsKey( "Level" ) && data.GetInt( "Level" ).HasValue )
				{
					level = (data.GetInt( "Level" ).Value);
				}
				else
				{
					level = (0);
				}

				int heroId;
				if( data.ContainsKey( "HeroId" ) && data.GetInt( "HeroId" ).HasValue )
				{
					heroId = (data.GetInt( "HeroId" ).Value);
				}
				else
				{
					heroId = (0);
				}

				int heroLevel;
				if( data.ContainsKey( "HeroLevel" ) && data.GetInt( "HeroLevel" ).HasValue )
				{
					heroLevel = (data.GetInt( "HeroLevel" ).Value);
				}
				else
				{
					heroLevel = (0);
				}

				int stoneId;
				if( data.ContainsKey( "StoneId" ) && data.GetInt( "StoneId" ).HasValue )
				{
					stoneId = (data.GetInt( "StoneId" ).Value);
				}
				else
				{
					stoneId = (0);
				}

				float activeStoneEndTime;
				// ActiveStoneEndTime is a float, unlike the int EndOpeningTime of RewardVO. It
				// must stay on GetFloat and AddFloat in both methods.
				if( data.ContainsKey( "ActiveStoneEndTime" ) && data.GetFloat( "ActiveStoneEndTime" ).HasValue )
				{
					activeStoneEndTime = (data.GetFloat( "ActiveStoneEndTime" ).Value);
				}
				else
				{
					activeStoneEndTime = (0f);
				}

				int stoneLevel;
				if( data.ContainsKey( "StoneLevel" ) && data.GetInt( "StoneLevel" ).HasValue )
				{
					stoneLevel = (data.GetInt( "StoneLevel" ).Value);
				}
				else
				{
					stoneLevel = (0);
				}

				// Many of these positional arguments are adjacent ints. The order must match
				// SlotVO's constructor exactly, because swapping buildingId and id would still
				// compile.
				return new SlotVO( x,
									y,
									z,
									buildingId,
									id,
									level,
									heroId,
									heroLevel,
									stoneId,
									activeStoneEndTime,
									stoneLevel );
			}


			return null;
		}

		public override IDataObject ToIDataObject(SlotVO data)
		{
			IDataObject result = new DataObject();

			if( data != null )
			{
				result.AddFloat("X", data.GetX);
				result.AddFloat("Y", data.GetY);
				result.AddFloat("Z", data.GetZ);
				result.AddInt("BuildingId", data.BuildingId);
				result.AddInt("Id", data.Id);
				result.AddInt("Level", data.Level);
				result.AddInt("HeroId", data.HeroId);
				result.AddInt("HeroLevel", data.HeroLevel);
				result.AddInt("StoneId", data.StoneId);
				result.AddFloat("ActiveStoneEndTime", data.ActiveStoneEndTime);
				result.AddInt("StoneLevel", data.StoneLevel);

			}

			return result;
		}
	}
}
