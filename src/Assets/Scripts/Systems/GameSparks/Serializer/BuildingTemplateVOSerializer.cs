/*
 * Converts building templates between BuildingTemplateVO and IDataObject. It carries ids for
 * prefabs, icons, effects and skills, along with display text, detection tags and combat settings.
 * Three enum fields travel as integers and are cast back when read. Integers and enums fall back
 * to 0, booleans to false and ColliderRadius to 0.0f when their key is missing. Strings and string
 * lists are taken as the getter returns them. ToIDataObject mirrors every key, so the two methods
 * must stay aligned.
 */
namespace BriroTia
{
	using System;
	using Zendenor;
	using UnityEngine;

	public class BuildingTemplateVOSerializer : BaseDataSerializer<BuildingTemplateVO>
	{
		public BuildingTemplateVOSerializer ()
		{
		}

		/// <summary>
		/// Builds a BuildingTemplateVO from the stored keys, or returns null for null input.
		/// </summary>
		public override BuildingTemplateVO FromIDataObject (IDataObject data)
		{
			if (data != null) {
				// A missing "Id", or one with no integer value, gives 0.
				int id = (data.ContainsKey ("Id") && data.GetInt ("Id").HasValue) ? data.GetInt ("Id").Value : 0;
				String name = data.GetString ("Name");
				int prefabAssetId = (data.ContainsKey ("PrefabAssetId") && data.GetInt ("PrefabAssetId").HasValue) ? data.GetInt ("PrefabAssetId").Value : 0;
				// The stored integer is cast to BuildingType. A stored 2 becomes (BuildingType)2,
				// and a missing key becomes (BuildingType)0. A C# enum cast does not check that
				// the number is a defined member, so unknown numbers pass through unchanged.
				BuildingType type = (BuildingType)((data.ContainsKey ("Type") && data.GetInt ("Type").HasValue) ? data.GetInt ("Type").Value : 0);
				String description = data.GetString ("Description");
				Boolean isAvailable = (data.ContainsKey ("IsAvailable") && data.GetBoolean ("IsAvailable").HasValue) ? data.GetBoolean ("IsAvailable").Value : false;
				int size = (data.ContainsKey ("Size") && data.GetInt ("Size").HasValue) ? data.GetInt ("Size").Value : 0;
				int projectileId = (data.ContainsKey ("ProjectileId") && data.GetInt ("ProjectileId").HasValue) ? data.GetInt ("ProjectileId").Value : 0;
				// AttackTargetType and AttackType, on the next lines, follow the same pattern:
				// integer read, default 0, then a cast to the enum.
				AttackTargetType attackTargetType = (AttackTargetType)((data.ContainsKey ("AttackTargetType") && data.GetInt ("AttackTargetType").HasValue) ? data.GetInt ("AttackTargetType").Value : 0);
				int sortOrder = (data.ContainsKey ("SortOrder") && data.GetInt ("SortOrder").HasValue) ? data.GetInt ("SortOrder").Value : 0;
				AttackType attackType = (AttackType)((data.ContainsKey ("AttackType") && data.GetInt ("AttackType").HasValue) ? data.GetInt ("AttackType").Value : 0);
				String info = data.GetString ("Info");
				// ColliderRadius uses the float getter and falls back to 0.0f.
				float colliderRadius = (data.ContainsKey ("ColliderRadius") && data.GetFloat ("ColliderRadius").HasValue) ? data.GetFloat ("ColliderRadius").Value : 0.0f;
				int onAttackEffectId = (data.ContainsKey ("OnAttackEffectId") && data.GetInt ("OnAttackEffectId").HasValue) ? data.GetInt ("OnAttackEffectId").Value : 0;
				int onDestroyedEffectId = (data.ContainsKey ("OnDestroyedEffectId") && data.GetInt ("OnDestroyedEffectId").HasValue) ? data.GetInt ("OnDestroyedEffectId").Value : 0;
				// Both tag lists are read without a ContainsKey guard and are not replaced by an
				// empty list, so they are kept as the getter returns them.
				System.Collections.Generic.List<String> detectionTags = data.GetStringList ("DetectionTags");
				System.Collections.Generic.List<String> detectableTags = data.GetStringList ("DetectableTags");
				int thumbnailAssetId = (data.ContainsKey ("ThumbnailAssetId") && data.GetInt ("ThumbnailAssetId").HasValue) ? data.GetInt ("ThumbnailAssetId").Value : 0;
				int destroyedPrefabAssetId = (data.ContainsKey ("DestroyedPrefabAssetId") && data.GetInt ("DestroyedPrefabAssetId").HasValue) ? data.GetInt ("DestroyedPrefabAssetId").Value : 0;
				int passiveSkillId = (data.ContainsKey ("PassiveSkillId") && data.GetInt ("PassiveSkillId").HasValue) ? data.GetInt ("PassiveSkillId").Value : 0;
				// OnMapSelectionSFX, like the other strings, is read with no key check.
				String onMapSelectionSFX = data.GetString ("OnMapSelectionSFX");
				int iconId = (data.ContainsKey ("IconId") && data.GetInt ("IconId").HasValue) ? data.GetInt ("IconId").Value : 0;
				String typeDescription = data.GetString ("TypeDescription");
				int lockedIconId = (data.ContainsKey ("LockedIconId") && data.GetInt ("LockedIconId").HasValue) ? data.GetInt ("LockedIconId").Value : 0;
				Boolean isSelectableInBattle = (data.ContainsKey ("IsSelectableInBattle") && data.GetBoolean ("IsSelectableInBattle").HasValue) ? data.GetBoolean ("IsSelectableInBattle").Value : false;
				int audioPrefabAssetId = (data.ContainsKey ("AudioPrefabAssetId") && data.GetInt ("AudioPrefabAssetId").HasValue) ? data.GetInt ("AudioPrefabAssetId").Value : 0;
				// There are twenty-six positional arguments, most of them int. Their order must
				// match BuildingTemplateVO's constructor, because two int fields swapped would
				// still compile.
				return new BuildingTemplateVO (
                    id,
                    name,
                    prefabAssetId,
                    type,
                    description,
                    isAvailable,
                    size,
                    projectileId,
                    attackTargetType,
                    sortOrder,
                    attackType,
                    info,
                    colliderRadius,
                    onAttackEffectId,
                    onDestroyedEffectId,
                    detectionTags,
                    detectableTags,
                    thumbnailAssetId,
                    destroyedPrefabAssetId,
                    passiveSkillId,
                    onMapSelectionSFX,
                    iconId,
                    typeDescription,
                    lockedIconId,
                    isSelectableInBattle,
                    audioPrefabAssetId
                    );
			}
			return null;
		}

		public override IDataObject ToIDataObject (BuildingTemplateVO data)
		{
			// A null template yields an empty DataObject, not null.
			IDataObject dataObject = new DataObject ();
			if (data != null) {
				dataObject.AddInt ("Id", data.Id);
				dataObject.AddString ("Name", data.Name);
				dataObject.AddInt ("PrefabAssetId", data.PrefabAssetId);
				// Enums are written as int so that the read side's cast restores them. For
				// example, a Type stored as 3 here comes back as (BuildingType)3.
				dataObject.AddInt ("Type", (int)data.Type);
				dataObject.AddString ("Description", data.Description);
				dataObject.AddBoolean ("IsAvailable", data.IsAvailable);
				dataObject.AddInt ("Size", data.Size);
				dataObject.AddInt ("ProjectileId", data.ProjectileId);
				dataObject.AddInt ("AttackTargetType", (int)data.AttackTargetType);
				dataObject.AddInt ("SortOrder", data.SortOrder);
				dataObject.AddInt ("AttackType", (int)data.AttackType);
				dataObject.AddString ("Info", data.Info);
				dataObject.AddFloat ("ColliderRadius", data.ColliderRadius);
				dataObject.AddInt ("OnAttackEffectId", data.OnAttackEffectId);
				dataObject.AddInt ("OnDestroyedEffectId", data.OnDestroyedEffectId);
				// The tag lists are written under the same names the reader uses.
				dataObject.AddStringList ("DetectionTags", data.DetectionTags);
				dataObject.AddStringList ("DetectableTags", data.DetectableTags);
				dataObject.AddInt ("ThumbnailAssetId", data.ThumbnailAssetId);
				dataObject.AddInt ("DestroyedPrefabAssetId", data.DestroyedPrefabAssetId);
				dataObject.AddInt ("PassiveSkillId", data.PassiveSkillId);
				dataObject.AddString ("OnMapSelectionSFX", data.OnMapSelectionSFX);
				dataObject.AddInt ("IconId", data.IconId);
				dataObject.AddString ("TypeDescription", data.TypeDescription);
				dataObject.AddInt ("LockedIconId", data.LockedIconId);
				dataObject.AddBoolean ("IsSelectableInBattle", data.IsSelectableInBattle);
				// AudioPrefabAssetId is the last key written, matching the last key read.
				dataObject.AddInt ("AudioPrefabAssetId", data.AudioPrefabAssetId);
			}
			return dataObject;
		}
	}
}
