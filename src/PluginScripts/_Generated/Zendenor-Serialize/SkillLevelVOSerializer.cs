/*
 * Converts SkillLevelVO to and from the key-value IDataObject form, one key per property, and
 * hands the nested SkillStats to SkillStatsVOSerializer in both directions. When a key is absent
 * or has no value, reading falls back to zero, so a partial object still yields a full
 * SkillLevelVO. Writing uses the same key names that reading expects, so the two methods must
 * change together.
 */
namespace BriroTia
{
	using Zendenor;

	public class SkillLevelVOSerializer: BaseDataSerializer<SkillLevelVO>
	{
		public SkillLevelVOSerializer()
		{
		}

		public override SkillLevelVO FromIDataObject(IDataObject data)
		{

			if( data != null )
			{

				int id;
				// Both ContainsKey and HasValue must pass, and the other fields below use the same
				// test. A key that is present but holds no int value still falls back to 0.
				if( data.ContainsKey( "Id" ) && data.GetInt( "Id" ).HasValue )
				{
					id = (data.GetInt( "Id" ).Value);
				}
				else
				{
					id = (0);
				}

				int skillId;
				if( data.ContainsKey( "SkillId" ) && data.GetInt( "SkillId" ).HasValue )
				{
					skillId = (data.GetInt( "SkillId" ).Value);
				}
				else
				{
					skillId = (0);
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

				int skillCooldown;
				if( data.ContainsKey( "SkillCooldown" ) && data.GetInt( "SkillCooldown" ).HasValue )
				{
					skillCooldown = (data.GetInt( "SkillCooldown" ).Value);
				}
				else
				{
					skillCooldown = (0);
				}

				float skillDuration;
				if( data.ContainsKey( "SkillDuration" ) && data.GetFloat( "SkillDuration" ).HasValue )
				{
					skillDuration = (data.GetFloat( "SkillDuration" ).Value);
				}
				else
				{
					skillDuration = (0f);
				}

				float skillRange;
				if( data.ContainsKey( "SkillRange" ) && data.GetFloat( "SkillRange" ).HasValue )
				{
					skillRange = (data.GetFloat( "SkillRange" ).Value);
				}
				else
				{
					skillRange = (0f);
				}

				// SkillStatsVOSerializer returns null for null input, so a null nested object
				// leaves skillStats null. An empty nested object gives a stats object with every
				// field zero.
				SkillStatsVO skillStats = new SkillStatsVOSerializer().FromIDataObject(data.GetDataObject("SkillStats"));

				return new SkillLevelVO( id,
										 skillId,
										 level,
										 skillCooldown,
										 skillDuration,
										 skillRange,
										 skillStats );
			}


			return null;
		}

		public override IDataObject ToIDataObject(SkillLevelVO data)
		{
			IDataObject result = new DataObject();

			if( data != null )
			{
				result.AddInt("Id", data.Id);
				result.AddInt("SkillId", data.SkillId);
				result.AddInt("Level", data.Level);
				result.AddInt("SkillCooldown", data.SkillCooldown);
				result.AddFloat("SkillDuration", data.SkillDuration);
				result.AddFloat("SkillRange", data.SkillRange);
				result.AddDataObject("SkillStats", new SkillStatsVOSerializer().ToIDataObject(data.SkillStats));

			}

			return result;
		}
	}
}
