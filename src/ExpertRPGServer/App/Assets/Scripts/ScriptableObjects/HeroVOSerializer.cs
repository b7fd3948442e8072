/*
 * Converts a hero definition between HeroVO and the key-value IDataObject form used by
 * BaseDataSerializer, with one key per field. FromIDataObject reads twenty-eight fields by name
 * and passes them in a fixed order to the HeroVO constructor. ToIDataObject writes the same keys
 * back, so each key string must be identical in both methods. Integer and enum fields fall back to
 * zero when absent, while strings and string lists are used exactly as the data object returns
 * them. Adding a field means changing the read, the constructor argument position and the write
 * together.
 */
using System.Collections.Generic;
using Zendenor;
using BriroTia;

namespace BriroTia
{
    public class HeroVOSerializer : BaseDataSerializer<HeroVO>
	{
		/// <summary>
		/// Null input yields null, so a null element in a hero list read by LeagueInfoVOSerializer
		/// becomes a null HeroVO entry.
		/// </summary>
		public override HeroVO FromIDataObject (IDataObject data)
		{
			if (data != null) {
				// Each integer field uses the same guard: the key must exist and GetInt must give
				// a non-null value, otherwise 0 is used. For example, an object with no "Id" key,
				// or with "Id" holding null, produces Id 0, so a stored 0 cannot be told apart
				// from a missing value.
				int Id = (data.ContainsKey ("Id") && data.GetInt ("Id") != null) ? data.GetInt ("Id").Value : 0;
				string Name = data.GetString ("Name");
				int PrefabAssetId = (data.ContainsKey ("PrefabAssetId") && data.GetInt ("PrefabAssetId") != null) ? data.GetInt ("PrefabAssetId").Value : 0;
				string Icon = data.GetString ("Icon");
				string Description = data.GetString ("Description");
				int ProjectileId = (data.ContainsKey ("ProjectileId") && data.GetInt ("ProjectileId") != null) ? data.GetInt ("ProjectileId").Value : 0;
				// Enums travel as their integer values: a stored 2 becomes (AttackTargetType)2,
				// and a missing key becomes the member with value 0. The cast does not check that
				// the integer names a defined member.
				BriroTia.AttackTargetType Priority = (data.ContainsKey ("Priority") && data.GetInt ("Priority") != null) ? (BriroTia.AttackTargetType)data.GetInt ("Priority").Value : (BriroTia.AttackTargetType)0;
				int Size = (data.ContainsKey ("Size") && data.GetInt ("Size") != null) ? data.GetInt ("Size").Value : 0;
				BriroTia.AttackType AttackType = (data.ContainsKey ("AttackType") && data.GetInt ("AttackType") != null) ? (BriroTia.AttackType)data.GetInt ("AttackType").Value : (BriroTia.AttackType)0;
				int Order = (data.ContainsKey ("Order") && data.GetInt ("Order") != null) ? data.GetInt ("Order").Value : 0;
				int OnAttackEffectId = (data.ContainsKey ("OnAttackEffectId") && data.GetInt ("OnAttackEffectId") != null) ? data.GetInt ("OnAttackEffectId").Value : 0;
				int OnDestroyedEffectId = (data.ContainsKey ("OnDestroyedEffectId") && data.GetInt ("OnDestroyedEffectId") != null) ? data.GetInt ("OnDestroyedEffectId").Value : 0;
				int SkillId = (data.ContainsKey ("SkillId") && data.GetInt ("SkillId") != null) ? data.GetInt ("SkillId").Value : 0;
				// String lists skip the ContainsKey guard and are passed on exactly as
				// GetStringList returns them.
				List<string> DetectionTags = data.GetStringList ("DetectionTags");
				List<string> DetectableTags = data.GetStringList ("DetectableTags");
				int PassiveSkillId = (data.ContainsKey ("PassiveSkillId") && data.GetInt ("PassiveSkillId") != null) ? data.GetInt ("PassiveSkillId").Value : 0;
				int OnSpawnEffectId = (data.ContainsKey ("OnSpawnEffectId") && data.GetInt ("OnSpawnEffectId") != null) ? data.GetInt ("OnSpawnEffectId").Value : 0;
				string Type = data.GetString ("Type");
				BriroTia.HeroRarity Rarity = (data.ContainsKey ("Rarity") && data.GetInt ("Rarity") != null) ? (BriroTia.HeroRarity)data.GetInt ("Rarity").Value : (BriroTia.HeroRarity)0;
				int ThumbnailAssetId = (data.ContainsKey ("ThumbnailAssetId") && data.GetInt ("ThumbnailAssetId") != null) ? data.GetInt ("ThumbnailAssetId").Value : 0;
				int IconId = (data.ContainsKey ("IconId") && data.GetInt ("IconId") != null) ? data.GetInt ("IconId").Value : 0;
				int IconDeadId = (data.ContainsKey ("IconDeadId") && data.GetInt ("IconDeadId") != null) ? data.GetInt ("IconDeadId").Value : 0;
				int MinLeagueId = (data.ContainsKey ("MinLeagueId") && data.GetInt ("MinLeagueId") != null) ? data.GetInt ("MinLeagueId").Value : 0;
				int InitialTokenPrice = (data.ContainsKey ("InitialTokenPrice") && data.GetInt ("InitialTokenPrice") != null) ? data.GetInt ("InitialTokenPrice").Value : 0;
				int ClassIconResourceId = (data.ContainsKey ("ClassIconResourceId") && data.GetInt ("ClassIconResourceId") != null) ? data.GetInt ("ClassIconResourceId").Value : 0;
				int AudioPrefabAssetId = (data.ContainsKey ("AudioPrefabAssetId") && data.GetInt ("AudioPrefabAssetId") != null) ? data.GetInt ("AudioPrefabAssetId").Value : 0;
				int IllustrationAssetId = (data.ContainsKey ("IllustrationAssetId") && data.GetInt ("IllustrationAssetId") != null) ? data.GetInt ("IllustrationAssetId").Value : 0;
				string UnlockText = data.GetString ("UnlockText");
				// Argument order must match the HeroVO constructor parameters; many neighbouring
				// parameters are int, so swapping two of them would still compile but assign
				// values to the wrong fields.
				return new HeroVO (Id, Name, PrefabAssetId, Icon, Description, ProjectileId, Priority, Size, AttackType, Order, OnAttackEffectId, OnDestroyedEffectId, SkillId, DetectionTags, DetectableTags, PassiveSkillId, OnSpawnEffectId, Type, Rarity, ThumbnailAssetId, IconId, IconDeadId, MinLeagueId, InitialTokenPrice, ClassIconResourceId, AudioPrefabAssetId, IllustrationAssetId, UnlockText);
			}

			return null;
		}

		/// <summary>
		/// Always returns a fresh DataObject; for null input it stays empty, and FromIDataObject
		/// reads that back as a non-null HeroVO whose numeric and enum fields are 0.
		/// </summary>
		public override Zendenor.IDataObject ToIDataObject (HeroVO data)
		{
			Zendenor.IDataObject dataObject = new Zendenor.DataObject ();
			if (data != null) {
				// Key strings here must match those read in FromIDataObject exactly; a mismatch
				// makes the field fall back to its default on the next read.
				dataObject.AddInt ("Id", data.Id);
				dataObject.AddString ("Name", data.Name);
				dataObject.AddInt ("PrefabAssetId", data.PrefabAssetId);
				dataObject.AddString ("Icon", data.Icon);
				dataObject.AddString ("Description", data.Description);
				dataObject.AddInt ("ProjectileId", data.ProjectileId);
				// Enums are written as their underlying integer so that the matching cast in
				// FromIDataObject restores them.
				dataObject.AddInt ("Priority", (int)data.Priority);
				dataObject.AddInt ("Size", data.Size);
				dataObject.AddInt ("AttackType", (int)data.AttackType);
				dataObject.AddInt ("Order", data.Order);
				dataObject.AddInt ("OnAttackEffectId", data.OnAttackEffectId);
				dataObject.AddInt ("OnDestroyedEffectId", data.OnDestroyedEffectId);
				dataObject.AddInt ("SkillId", data.SkillId);
				dataObject.AddStringList ("DetectionTags", data.DetectionTags);
				dataObject.AddStringList ("DetectableTags", data.DetectableTags);
				dataObject.AddInt ("PassiveSkillId", data.PassiveSkillId);
				dataObject.AddInt ("OnSpawnEffectId", data.OnSpawnEffectId);
				dataObject.AddString ("Type", data.Type);
				dataObject.AddInt ("Rarity", (int)data.Rarity);
				dataObject.AddInt ("ThumbnailAssetId", data.ThumbnailAssetId);
				dataObject.AddInt ("IconId", data.IconId);
				dataObject.AddInt ("IconDeadId", data.IconDeadId);
				dataObject.AddInt ("MinLeagueId", data.MinLeagueId);
				dataObject.AddInt ("InitialTokenPrice", data.InitialTokenPrice);
				dataObject.AddInt ("ClassIconResourceId", data.ClassIconResourceId);
				dataObject.AddInt ("AudioPrefabAssetId", data.AudioPrefabAssetId);
				dataObject.AddInt ("IllustrationAssetId", data.IllustrationAssetId);
				dataObject.AddString ("UnlockText", data.UnlockText);
			}

			return dataObject;
		}
	}
}
