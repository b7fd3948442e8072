/*
 * Converts building level data between BuildingVO and IDataObject. It covers upgrade targets,
 * required command center level, cost, health and attack figures. Integer and float fields fall
 * back to 0 or 0.0f when absent. The upgrade list and the three range lists are taken as stored.
 * Cost is delegated to ResourcesVOSerializer, and ToIDataObject writes the same keys back in the
 * same order.
 */
namespace BriroTia
{
	using Zendenor;
	using UnityEngine;

	public class BuildingVOSerializer : BaseDataSerializer<BuildingVO>
	{
		public BuildingVOSerializer ()
		{
		}

		public override BuildingVO FromIDataObject (IDataObject data)
		{
			if (data != null) {
				// An absent key, or one with no integer value, gives 0. A building without
				// "Health" therefore reads as 0 health.
				int id = (data.ContainsKey ("Id") && data.GetInt ("Id").HasValue) ? data.GetInt ("Id").Value : 0;
				int buildingTemplateId = (data.ContainsKey ("BuildingTemplateId") && data.GetInt ("BuildingTemplateId").HasValue) ? data.GetInt ("BuildingTemplateId").Value : 0;
				// UpgradeTo is read with no ContainsKey guard and no empty-list fallback.
				System.Collections.Generic.List<int> upgradeTo = data.GetIntList ("UpgradeTo");
				int commandCenterLevelRequired = (data.ContainsKey ("CommandCenterLevelRequired") && data.GetInt ("CommandCenterLevelRequired").HasValue) ? data.GetInt ("CommandCenterLevelRequired").Value : 0;
				// The "Cost" sub-object is fetched without a key check and converted by
				// ResourcesVOSerializer.
				ResourcesVO cost = new ResourcesVOSerializer ().FromIDataObject (data.GetDataObject ("Cost"));
				// DetectionRange, AttackRange and AOERange are float lists. Each is stored exactly
				// as GetFloatList returns it.
				System.Collections.Generic.List<float> detectionRange = data.GetFloatList ("DetectionRange");
				System.Collections.Generic.List<float> attackRange = data.GetFloatList ("AttackRange");
				int health = (data.ContainsKey ("Health") && data.GetInt ("Health").HasValue) ? data.GetInt ("Health").Value : 0;
				// Float fields use the float getter with the same two checks, defaulting to 0.0f.
				float attackRate = (data.ContainsKey ("AttackRate") && data.GetFloat ("AttackRate").HasValue) ? data.GetFloat ("AttackRate").Value : 0.0f;
				float attackDelay = (data.ContainsKey ("AttackDelay") && data.GetFloat ("AttackDelay").HasValue) ? data.GetFloat ("AttackDelay").Value : 0.0f;
				float attackValue = (data.ContainsKey ("AttackValue") && data.GetFloat ("AttackValue").HasValue) ? data.GetFloat ("AttackValue").Value : 0.0f;
				int level = (data.ContainsKey ("Level") && data.GetInt ("Level").HasValue) ? data.GetInt ("Level").Value : 0;
				float projectileSpeed = (data.ContainsKey ("ProjectileSpeed") && data.GetFloat ("ProjectileSpeed").HasValue) ? data.GetFloat ("ProjectileSpeed").Value : 0.0f;
				// The stored key is "AOEMultiplier" in upper case, even though the local variable
				// is spelled aOEMultiplier. Only the key string matters for lookup.
				float aOEMultiplier = (data.ContainsKey ("AOEMultiplier") && data.GetFloat ("AOEMultiplier").HasValue) ? data.GetFloat ("AOEMultiplier").Value : 0.0f;
				System.Collections.Generic.List<float> aOERange = data.GetFloatList ("AOERange");
				int buildingLimit = (data.ContainsKey ("BuildingLimit") && data.GetInt ("BuildingLimit").HasValue) ? data.GetInt ("BuildingLimit").Value : 0;
				int numberOfProjectilesByEmission = (data.ContainsKey ("NumberOfProjectilesByEmission") && data.GetInt ("NumberOfProjectilesByEmission").HasValue) ? data.GetInt ("NumberOfProjectilesByEmission").Value : 0;
				// There are seventeen positional arguments mixing int, float and list types. Their
				// order must match BuildingVO's constructor, because two swapped int or float
				// values would still compile.
				return new BuildingVO (
                    id,
                    buildingTemplateId,
                    upgradeTo,
                    commandCenterLevelRequired,
                    cost,
                    detectionRange,
                    attackRange,
                    health,
                    attackRate,
                    attackDelay,
                    attackValue,
                    level,
                    projectileSpeed,
                    aOEMultiplier,
                    aOERange,
                    buildingLimit,
                    numberOfProjectilesByEmission
                    );
			}
			return null;
		}

		public override IDataObject ToIDataObject (BuildingVO data)
		{
			// A null building yields an empty DataObject rather than null.
			IDataObject dataObject = new DataObject ();
			if (data != null) {
				dataObject.AddInt ("Id", data.Id);
				dataObject.AddInt ("BuildingTemplateId", data.BuildingTemplateId);
				dataObject.AddIntList ("UpgradeTo", data.UpgradeTo);
				dataObject.AddInt ("CommandCenterLevelRequired", data.CommandCenterLevelRequired);
				// Cost is written as a nested object under "Cost", the same key FromIDataObject
				// reads.
				dataObject.AddDataObject ("Cost", new ResourcesVOSerializer ().ToIDataObject (data.Cost));
				dataObject.AddFloatList ("DetectionRange", data.DetectionRange);
				dataObject.AddFloatList ("AttackRange", data.AttackRange);
				dataObject.AddInt ("Health", data.Health);
				dataObject.AddFloat ("AttackRate", data.AttackRate);
				dataObject.AddFloat ("AttackDelay", data.AttackDelay);
				dataObject.AddFloat ("AttackValue", data.AttackValue);
				dataObject.AddInt ("Level", data.Level);
				dataObject.AddFloat ("ProjectileSpeed", data.ProjectileSpeed);
				dataObject.AddFloat ("AOEMultiplier", data.AOEMultiplier);
				// AOERange is written under "AOERange", mirroring the read side.
				dataObject.AddFloatList ("AOERange", data.AOERange);
				dataObject.AddInt ("BuildingLimit", data.BuildingLimit);
				dataObject.AddInt ("NumberOfProjectilesByEmission", data.NumberOfProjectilesByEmission);
			}
			return dataObject;
		}
	}
}
