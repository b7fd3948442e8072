/*
 * Converts SkillStatsVO to and from IDataObject, with fourteen fields each under its own key. It
 * is the nested reader and writer that SkillLevelVOSerializer calls for its SkillStats entry. Ints
 * and floats are read separately with GetInt or GetFloat. Each falls back to 0 or 0f when its key
 * is absent or has no value, so an empty object yields a stats object with every field zero. The
 * write side uses the same key names and value types.
 */
namespace BriroTia
{
	using Zendenor;

	public class SkillStatsVOSerializer: BaseDataSerializer<SkillStatsVO>
	{
		public SkillStatsVOSerializer()
		{
		}

		public override SkillStatsVO FromIDataObject(IDataObject data)
		{

			if( data != null )
			{

				int health;
				if( data.ContainsKey( "Health" ) && data.GetInt( "Health" ).HasValue )
				{
					health = (data.GetInt( "Health" ).Value);
				}
				else
				{
					health = (0);
				}

				float timer;
				// Int and float fields are interleaved here. When adding a field, check which
				// getter its type needs instead of copying the block above it.
				if( data.ContainsKey( "Timer" ) && data.GetFloat( "Timer" ).HasValue )
				{
					timer = (data.GetFloat( "Timer" ).Value);
				}
				else
				{
					timer = (0f);
				}

				int attackValue;
				if( data.ContainsKey( "AttackValue" ) && data.GetInt( "AttackValue" ).HasValue )
				{
					attackValue = (data.GetInt( "AttackValue" ).Value);
				}
				else
				{
					attackValue = (0);
				}

				int hitAmount;
				if( data.ContainsKey( "HitAmount" ) && data.GetInt( "HitAmount" ).HasValue )
				{
					hitAmount = (data.GetInt( "HitAmount" ).Value);
				}
				else
				{
					hitAmount = (0);
				}

				int projectileId;
				if( data.ContainsKey( "ProjectileId" ) && data.GetInt( "ProjectileId" ).HasValue )
				{
					projectileId = (data.GetInt( "ProjectileId" ).Value);
				}
				else
				{
					projectileId = (0);
				}

				float distance;
				if( data.ContainsKey( "Distance" ) && data.GetFloat( "Distance" ).HasValue )
				{
					distance = (data.GetFloat( "Distance" ).Value);
				}
				else
				{
					distance = (0f);
				}

				float aoeMultiplier;
				if( data.ContainsKey( "AOEMultiplier" ) && data.GetFloat( "AOEMultiplier" ).HasValue )
				{
					aoeMultiplier = (data.GetFloat( "AOEMultiplier" ).Value);
				}
				else
				{
					aoeMultiplier = (0f);
				}

				// AOERangeMin and AOERangeMax are read independently, and nothing here checks that
				// the minimum is at most the maximum. An input of 5 and 2 is kept as given.
				float aoeRangeMin;
				if( data.ContainsKey( "AOERangeMin" ) && data.GetFloat( "AOERangeMin" ).HasValue )
				{
					aoeRangeMin = (data.GetFloat( "AOERangeMin" ).Value);
				}
				else
				{
					aoeRangeMin = (0f);
				}

				float aoeRangeMax;
				if( data.ContainsKey( "AOERangeMax" ) && data.GetFloat( "AOERangeMax" ).HasValue )
				{
					aoeRangeMax = (data.GetFloat( "AOERangeMax" ).Value);
				}
				else
				{
					aoeRangeMax = (0f);
				}

				float percentage;
				if( data.ContainsKey( "Percentage" ) && data.GetFloat( "Percentage" ).HasValue )
				{
					percentage = (data.GetFloat( "Percentage" ).Value);
				}
				else
				{
					percentage = (0f);
				}

				float attackSpeed;
				if( data.ContainsKey( "AttackSpeed" ) && data.GetFloat( "AttackSpeed" ).HasValue )
				{
					attackSpeed = (data.GetFloat( "AttackSpeed" ).Value);
				}
				else
				{
					attackSpeed = (0f);
				}

				float speed;
				if( data.ContainsKey( "Speed" ) && data.GetFloat( "Speed" ).HasValue )
				{
					speed = (data.GetFloat( "Speed" ).Value);
				}
				else
				{
					speed = (0f);
				}

				int valueObjectId;
				if( data.ContainsKey( "ValueObjectId" ) && data.GetInt( "ValueObjectId" ).HasValue )
				{
					valueObjectId = (data.GetInt( "ValueObjectId" ).Value);
				}
				else
				{
					valueObjectId = (0);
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

				// There are fourteen positional arguments, many of them floats next to floats. The
				// order must match SkillStatsVO's constructor, because swapping aoeRangeMin and
				// aoeRangeMax would compile and go unnoticed.
				return new SkillStatsVO( health,
										 timer,
										 attackValue,
										 hitAmount,
										 projectileId,
										 distance,
										 aoeMultiplier,
										 aoeRangeMin,
										 aoeRangeMax,
										 percentage,
										 attackSpeed,
										 speed,
										 valueObjectId,
										 level );
			}


			return null;
		}

		public override IDataObject ToIDataObject(SkillStatsVO data)
		{
			IDataObject result = new DataObject();

			if( data != null )
			{
				// These keys must be spelled exactly as in FromIDataObject, including the
				// upper-case AOE prefix. A mismatch leaves the value at its zero default when read
				// back.
				result.AddInt("Health", data.Health);
				result.AddFloat("Timer", data.Timer);
				result.AddInt("AttackValue", data.AttackValue);
				result.AddInt("HitAmount", data.HitAmount);
				result.AddInt("ProjectileId", data.ProjectileId);
				result.AddFloat("Distance", data.Distance);
				result.AddFloat("AOEMultiplier", data.AOEMultiplier);
				result.AddFloat("AOERangeMin", data.AOERangeMin);
				result.AddFloat("AOERangeMax", data.AOERangeMax);
				result.AddFloat("Percentage", data.Percentage);
				result.AddFloat("AttackSpeed", data.AttackSpeed);
				result.AddFloat("Speed", data.Speed);
				result.AddInt("ValueObjectId", data.ValueObjectId);
				result.AddInt("Level", data.Level);

			}

			return result;
		}
	}
}
