/*
 * Converts HeroLevelVO to and from IDataObject. Ints and floats are flat keys that default to 0.
 * The three float lists pass through unchanged, and "Cost" and "TombstoneReward" are nested
 * ResourcesVO objects handled by ResourcesVOSerializer.
 */
using Zendenor;
using System.Collections.Generic;

namespace BriroTia
{
	public class HeroLevelVOSerializer : BaseDataSerializer<HeroLevelVO>
	{
		public HeroLevelVOSerializer()
		{
		}

		/// <summary>
		/// Returns null for null input. Otherwise every key is optional, and missing scalars read
		/// as 0.
		/// </summary>
		override public HeroLevelVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				int id = data.ContainsKey("Id") && data.GetInt("Id") != null ? data.GetInt("Id").Value : 0;
				int level = data.ContainsKey("Level") && data.GetInt("Level") != null ? data.GetInt("Level").Value : 0;
				int heroId = data.ContainsKey("HeroId") && data.GetInt("HeroId") != null ? data.GetInt("HeroId").Value : 0;
				int health = data.ContainsKey("Health") && data.GetInt("Health") != null ? data.GetInt("Health").Value : 0;
				// Float fields use GetFloat under the same rule as ints, so a missing or null
				// "AttackRate" reads as 0.
				float attackRate = data.ContainsKey("AttackRate") && data.GetFloat("AttackRate") != null ? data.GetFloat("AttackRate").Value : 0;
				float attackDelay = data.ContainsKey("AttackDelay") && data.GetFloat("AttackDelay") != null ? data.GetFloat("AttackDelay").Value : 0;
				int attackValue = data.ContainsKey("AttackValue") && data.GetInt("AttackValue") != null ? data.GetInt("AttackValue").Value : 0;
				// Unlike the object lists in the response serializers, float lists get no
				// empty-list fallback. AttackRange, DetectionRange and AOERange are stored exactly
				// as GetFloatList returns them.
				List<float> attackRange = data.GetFloatList("AttackRange");
				List<float> detectionRange = data.GetFloatList("DetectionRange");
				float speed = data.ContainsKey("Speed") && data.GetFloat("Speed") != null ? data.GetFloat("Speed").Value : 0;
				// ProjectileSpeed is read as an int while Speed is a float. The Get and Add calls
				// for each key must keep the same type.
				int projectileSpeed = data.ContainsKey("ProjectileSpeed") && data.GetInt("ProjectileSpeed") != null ? data.GetInt("ProjectileSpeed").Value : 0;
				float aOEMultiplier = data.ContainsKey("AOEMultiplier") && data.GetFloat("AOEMultiplier") != null ? data.GetFloat("AOEMultiplier").Value : 0;
				List<float> aOERange = data.GetFloatList("AOERange");
				int skillLevel = data.ContainsKey("SkillLevel") && data.GetInt("SkillLevel") != null ? data.GetInt("SkillLevel").Value : 0;
				int tokenUpgradePrice = data.ContainsKey("TokenUpgradePrice") && data.GetInt("TokenUpgradePrice") != null ? data.GetInt("TokenUpgradePrice").Value : 0;
				// Cost and TombstoneReward share a serializer type but sit under separate keys,
				// and each gets its own instance.
				ResourcesVO cost = new ResourcesVOSerializer().FromIDataObject(data.GetDataObject("Cost"));
				int xpReward = data.ContainsKey("XpReward") && data.GetInt("XpReward") != null ? data.GetInt("XpReward").Value : 0;
				int numberOfProjectilesByEmission = data.ContainsKey("NumberOfProjectilesByEmission") && data.GetInt("NumberOfProjectilesByEmission") != null ? data.GetInt("NumberOfProjectilesByEmission").Value : 0;
				ResourcesVO tombstoneReward = new ResourcesVOSerializer().FromIDataObject(data.GetDataObject("TombstoneReward"));


				// The constructor is positional, with several int and float arguments side by
				// side, so this order must follow HeroLevelVO's constructor.
				return new HeroLevelVO(id, level, heroId, health, attackRate, attackDelay, attackValue, attackRange, detectionRange, speed, projectileSpeed, aOEMultiplier, aOERange, skillLevel, tokenUpgradePrice, cost, xpReward, numberOfProjectilesByEmission, tombstoneReward);
			}

			return null;
		}

		/// <summary>
		/// Writes all nineteen fields under the same keys read above. The VO's float lists are
		/// passed straight to AddFloatList.
		/// </summary>
		override public IDataObject ToIDataObject(HeroLevelVO data)
		{
			IDataObject dataObject = new DataObject();

			if (data != null)
			{
				dataObject.AddInt("Id", data.Id);
				dataObject.AddInt("Level", data.Level);
				dataObject.AddInt("HeroId", data.HeroId);
				dataObject.AddInt("Health", data.Health);
				dataObject.AddFloat("AttackRate", data.AttackRate);
				dataObject.AddFloat("AttackDelay", data.AttackDelay);
				dataObject.AddInt("AttackValue", data.AttackValue);
				dataObject.AddFloatList("AttackRange", data.AttackRange);
				dataObject.AddFloatList("DetectionRange", data.DetectionRange);
				dataObject.AddFloat("Speed", data.Speed);
				dataObject.AddInt("ProjectileSpeed", data.ProjectileSpeed);
				dataObject.AddFloat("AOEMultiplier", data.AOEMultiplier);
				dataObject.AddFloatList("AOERange", data.AOERange);
				dataObject.AddInt("SkillLevel", data.SkillLevel);
				dataObject.AddInt("TokenUpgradePrice", data.TokenUpgradePrice);
				dataObject.AddDataObject("Cost", new ResourcesVOSerializer().ToIDataObject(data.Cost));
				dataObject.AddInt("XpReward", data.XpReward);
				dataObject.AddInt("NumberOfProjectilesByEmission", data.NumberOfProjectilesByEmission);
				dataObject.AddDataObject("TombstoneReward", new ResourcesVOSerializer().ToIDataObject(data.TombstoneReward));
			}

			return dataObject;
		}
	}
}
