/*
 * Converts the full game-data load response to and from a data object, field by field under fixed
 * keys. Most fields are lists. Reading fetches each list of data objects and turns every element
 * into its value object with that element type's serializer, keeping index order. Three fields,
 * GameConfigs, ShopData and LogConfig, are single nested objects handed whole to their
 * serializers. Writing mirrors reading with the same keys and serializers, so a key renamed on one
 * side must be renamed on the other. Lists that are null on read become empty lists, and every
 * list is always written, even when empty.
 */
using System;
using System.Collections.Generic;
using Zendenor;
using UnityEngine;

namespace BriroTia
{
	public class LoadGameDataServiceResponseVOSerializer : BaseDataSerializer<LoadGameDataServiceResponseVO>
	{
		public LoadGameDataServiceResponseVOSerializer()
		{
		}
		/// <summary>
		/// Returns null only for a null input. Otherwise each of the 28 fields is read into a
		/// local, and the locals go to the constructor at the end. List locals are never left null,
		/// but single nested objects may be.
		/// </summary>
		public override LoadGameDataServiceResponseVO FromIDataObject(IDataObject data)
		{
			if (data != null)
			{
				// Starts as null, but both branches below assign it, so the constructor always
				// receives a list for Buildings.
				List<BuildingVO> Buildings_result = null;
				// GetDataObjectList hands back the raw element objects, and a null result is
				// treated as no list.
				List<IDataObject> Buildings_array = data.GetDataObjectList("Buildings");
				
				if (Buildings_array != null)
				{
					// For example, a "Buildings" entry with 4 objects gives length 4, a list with
					// capacity 4, and four serializer calls for indices 0 to 3.
					int Buildings_len = Buildings_array.Count;
					Buildings_result = new List<BuildingVO>(Buildings_len);
					for (int Buildings_i = 0; Buildings_i < Buildings_len; Buildings_i++)
					{
						// A new serializer is made for each element, and its result is added as it
						// is, even if null. The output therefore has exactly as many entries as
						// the input.
						Buildings_result.Add(new BuildingVOSerializer().FromIDataObject(Buildings_array[Buildings_i]));
					}
				}
				else
				{
					// A null list and an empty list both end as an empty list, so Buildings can be
					// iterated without a null check.
					Buildings_result = new List<BuildingVO>();
				}
				
				// This is a single nested object, not a list, so there is no empty default here.
				// The field holds whatever GameConfigsVOSerializer returns for the value under
				// "GameConfigs", null included.
				GameConfigsVO GameConfigs_result = new GameConfigsVOSerializer().FromIDataObject(data.GetDataObject("GameConfigs"));

					List<BuildingTemplateVO> BuildingTemplates_result = null;
					// BuildingTemplates and every list after it follow the Buildings pattern: null
					// becomes an empty list, and elements are converted one by one in source
					// order.
					List<IDataObject> BuildingTemplates_array = data.GetDataObjectList("BuildingTemplates");
					
					if (BuildingTemplates_array != null)
					{
						int BuildingTemplates_len = BuildingTemplates_array.Count;
						BuildingTemplates_result = new List<BuildingTemplateVO>(BuildingTemplates_len);
						for (int BuildingTemplates_i = 0; BuildingTemplates_i < BuildingTemplates_len; BuildingTemplates_i++)
						{
							BuildingTemplates_result.Add(new BuildingTemplateVOSerializer().FromIDataObject(BuildingTemplates_array[BuildingTemplates_i]));
						}
					}
					else
					{
						BuildingTemplates_result = new List<BuildingTemplateVO>();
					}
					
					List<MothershipStructureTemplateVO> MothershipStructureTemplates_result = null;
					// The templates and the structures read next sit under separate keys with
					// separate serializers. Nothing here links a structure to its template.
					List<IDataObject> MothershipStructureTemplates_array = data.GetDataObjectList("MothershipStructureTemplates");
					
					if (MothershipStructureTemplates_array != null)
					{
						int MothershipStructureTemplates_len = MothershipStructureTemplates_array.Count;
						MothershipStructureTemplates_result = new List<MothershipStructureTemplateVO>(MothershipStructureTemplates_len);
						for (int MothershipStructureTemplates_i = 0; MothershipStructureTemplates_i < MothershipStructureTemplates_len; MothershipStructureTemplates_i++)
						{
							MothershipStructureTemplates_result.Add(new MothershipStructureTemplateVOSerializer().FromIDataObject(MothershipStructureTemplates_array[MothershipStructureTemplates_i]));
						}
					}
					else
					{
						MothershipStructureTemplates_result = new List<MothershipStructureTemplateVO>();
					}
					
					List<MothershipStructureVO> MothershipStructures_result = null;
					// A "MothershipStructures" list of 0 objects gives an empty list of capacity
					// 0, the same result as when the key yields null.
					List<IDataObject> MothershipStructures_array = data.GetDataObjectList("MothershipStructures");
					
					if (MothershipStructures_array != null)
					{
						int MothershipStructures_len = MothershipStructures_array.Count;
						MothershipStructures_result = new List<MothershipStructureVO>(MothershipStructures_len);
						for (int MothershipStructures_i = 0; MothershipStructures_i < MothershipStructures_len; MothershipStructures_i++)
						{
							MothershipStructures_result.Add(new MothershipStructureVOSerializer().FromIDataObject(MothershipStructures_array[MothershipStructures_i]));
						}
					}
					else
					{
						MothershipStructures_result = new List<MothershipStructureVO>();
					}
					
					List<HeroVO> Heroes_result = null;
					// Heroes are converted with HeroVOSerializer, and Heroes_result keeps the
					// order of the source list.
					List<IDataObject> Heroes_array = data.GetDataObjectList("Heroes");
					
					if (Heroes_array != null)
					{
						int Heroes_len = Heroes_array.Count;
						Heroes_result = new List<HeroVO>(Heroes_len);
						for (int Heroes_i = 0; Heroes_i < Heroes_len; Heroes_i++)
						{
							Heroes_result.Add(new HeroVOSerializer().FromIDataObject(Heroes_array[Heroes_i]));
						}
					}
					else
					{
						Heroes_result = new List<HeroVO>();
					}
					
					List<HeroLevelVO> HeroesLevel_result = null;
					// The key is "HeroesLevel" while the element serializer is
					// HeroLevelVOSerializer. The key string is what ToIDataObject must repeat
					// exactly.
					List<IDataObject> HeroesLevel_array = data.GetDataObjectList("HeroesLevel");
					
					if (HeroesLevel_array != null)
					{
						int HeroesLevel_len = HeroesLevel_array.Count;
						HeroesLevel_result = new List<HeroLevelVO>(HeroesLevel_len);
						for (int HeroesLevel_i = 0; HeroesLevel_i < HeroesLevel_len; HeroesLevel_i++)
						{
							HeroesLevel_result.Add(new HeroLevelVOSerializer().FromIDataObject(HeroesLevel_array[HeroesLevel_i]));
						}
					}
					else
					{
						HeroesLevel_result = new List<HeroLevelVO>();
					}
					
					List<SkillVO> Skills_result = null;
					// Skills and the SkillLevel list further down are read independently under
					// their own keys.
					List<IDataObject> Skills_array = data.GetDataObjectList("Skills");
					
					if (Skills_array != null)
					{
						int Skills_len = Skills_array.Count;
						Skills_result = new List<SkillVO>(Skills_len);
						for (int Skills_i = 0; Skills_i < Skills_len; Skills_i++)
						{
							Skills_result.Add(new SkillVOSerializer().FromIDataObject(Skills_array[Skills_i]));
						}
					}
					else
					{
						Skills_result = new List<SkillVO>();
					}
					
					List<ProjectileVO> Projectiles_result = null;
					// No element is filtered out, because each serializer result is added whatever
					// it is.
					List<IDataObject> Projectiles_array = data.GetDataObjectList("Projectiles");
					
					if (Projectiles_array != null)
					{
						int Projectiles_len = Projectiles_array.Count;
						Projectiles_result = new List<ProjectileVO>(Projectiles_len);
						for (int Projectiles_i = 0; Projectiles_i < Projectiles_len; Projectiles_i++)
						{
							Projectiles_result.Add(new ProjectileVOSerializer().FromIDataObject(Projectiles_array[Projectiles_i]));
						}
					}
					else
					{
						Projectiles_result = new List<ProjectileVO>();
					}
					
					List<MinionVO> Minions_result = null;
					// Minions and MinionsLevel form a pair read under two keys, like Heroes and
					// HeroesLevel.
					List<IDataObject> Minions_array = data.GetDataObjectList("Minions");
					
					if (Minions_array != null)
					{
						int Minions_len = Minions_array.Count;
						Minions_result = new List<MinionVO>(Minions_len);
						for (int Minions_i = 0; Minions_i < Minions_len; Minions_i++)
						{
							Minions_result.Add(new MinionVOSerializer().FromIDataObject(Minions_array[Minions_i]));
						}
					}
					else
					{
						Minions_result = new List<MinionVO>();
					}
					
					List<MinionLevelVO> MinionsLevel_result = null;
					// The key "MinionsLevel" pairs with the element serializer
					// MinionLevelVOSerializer, the same plural-key, singular-type pairing as
					// HeroesLevel.
					List<IDataObject> MinionsLevel_array = data.GetDataObjectList("MinionsLevel");
					
					if (MinionsLevel_array != null)
					{
						int MinionsLevel_len = MinionsLevel_array.Count;
						MinionsLevel_result = new List<MinionLevelVO>(MinionsLevel_len);
						for (int MinionsLevel_i = 0; MinionsLevel_i < MinionsLevel_len; MinionsLevel_i++)
						{
							MinionsLevel_result.Add(new MinionLevelVOSerializer().FromIDataObject(MinionsLevel_array[MinionsLevel_i]));
						}
					}
					else
					{
						MinionsLevel_result = new List<MinionLevelVO>();
					}
					
					List<VisualEffectVO> VisualEffects_result = null;
					// VisualEffects are converted by VisualEffectVOSerializer, one entry per
					// source object.
					List<IDataObject> VisualEffects_array = data.GetDataObjectList("VisualEffects");
					
					if (VisualEffects_array != null)
					{
						int VisualEffects_len = VisualEffects_array.Count;
						VisualEffects_result = new List<VisualEffectVO>(VisualEffects_len);
						for (int VisualEffects_i = 0; VisualEffects_i < VisualEffects_len; VisualEffects_i++)
						{
							VisualEffects_result.Add(new VisualEffectVOSerializer().FromIDataObject(VisualEffects_array[VisualEffects_i]));
						}
					}
					else
					{
						VisualEffects_result = new List<VisualEffectVO>();
					}
					
					List<AssetResourceVO> AssetResources_result = null;
					// AssetResources keep the source count: a list of 5 objects gives 5
					// AssetResourceVO entries, with capacity preset to 5.
					List<IDataObject> AssetResources_array = data.GetDataObjectList("AssetResources");
					
					if (AssetResources_array != null)
					{
						int AssetResources_len = AssetResources_array.Count;
						AssetResources_result = new List<AssetResourceVO>(AssetResources_len);
						for (int AssetResources_i = 0; AssetResources_i < AssetResources_len; AssetResources_i++)
						{
							AssetResources_result.Add(new AssetResourceVOSerializer().FromIDataObject(AssetResources_array[AssetResources_i]));
						}
					}
					else
					{
						AssetResources_result = new List<AssetResourceVO>();
					}
					
					List<EnvironmentVO> Environments_result = null;
					// Environments follow the same rule: a null list from GetDataObjectList still
					// yields an empty, non-null list.
					List<IDataObject> Environments_array = data.GetDataObjectList("Environments");
					
					if (Environments_array != null)
					{
						int Environments_len = Environments_array.Count;
						Environments_result = new List<EnvironmentVO>(Environments_len);
						for (int Environments_i = 0; Environments_i < Environments_len; Environments_i++)
						{
							Environments_result.Add(new EnvironmentVOSerializer().FromIDataObject(Environments_array[Environments_i]));
						}
					}
					else
					{
						Environments_result = new List<EnvironmentVO>();
					}
					
					List<SkillLevelVO> SkillLevel_result = null;
					// This key is the singular "SkillLevel", unlike "HeroesLevel" and
					// "MinionsLevel". It must be written under the same spelling for a round trip.
					List<IDataObject> SkillLevel_array = data.GetDataObjectList("SkillLevel");
					
					if (SkillLevel_array != null)
					{
						int SkillLevel_len = SkillLevel_array.Count;
						SkillLevel_result = new List<SkillLevelVO>(SkillLevel_len);
						for (int SkillLevel_i = 0; SkillLevel_i < SkillLevel_len; SkillLevel_i++)
						{
							SkillLevel_result.Add(new SkillLevelVOSerializer().FromIDataObject(SkillLevel_array[SkillLevel_i]));
						}
					}
					else
					{
						SkillLevel_result = new List<SkillLevelVO>();
					}
					
					List<PassiveSkillsVO> PassiveSkills_result = null;
					// Here both the key and the element type are plural, with one PassiveSkillsVO
					// per element.
					List<IDataObject> PassiveSkills_array = data.GetDataObjectList("PassiveSkills");
					
					if (PassiveSkills_array != null)
					{
						int PassiveSkills_len = PassiveSkills_array.Count;
						PassiveSkills_result = new List<PassiveSkillsVO>(PassiveSkills_len);
						for (int PassiveSkills_i = 0; PassiveSkills_i < PassiveSkills_len; PassiveSkills_i++)
						{
							PassiveSkills_result.Add(new PassiveSkillsVOSerializer().FromIDataObject(PassiveSkills_array[PassiveSkills_i]));
						}
					}
					else
					{
						PassiveSkills_result = new List<PassiveSkillsVO>();
					}
					
					List<PassiveSkillsLevelVO> PassiveSkillsLevel_result = null;
					// The reads share no state, so their order here does not matter. Only the
					// order of arguments in the final constructor call does.
					List<IDataObject> PassiveSkillsLevel_array = data.GetDataObjectList("PassiveSkillsLevel");
					
					if (PassiveSkillsLevel_array != null)
					{
						int PassiveSkillsLevel_len = PassiveSkillsLevel_array.Count;
						PassiveSkillsLevel_result = new List<PassiveSkillsLevelVO>(PassiveSkillsLevel_len);
						for (int PassiveSkillsLevel_i = 0; PassiveSkillsLevel_i < PassiveSkillsLevel_len; PassiveSkillsLevel_i++)
						{
							PassiveSkillsLevel_result.Add(new PassiveSkillsLevelVOSerializer().FromIDataObject(PassiveSkillsLevel_array[PassiveSkillsLevel_i]));
						}
					}
					else
					{
						PassiveSkillsLevel_result = new List<PassiveSkillsLevelVO>();
					}
					
					List<MothershipStructureCategoriesVO> MothershipStructureCategories_result = null;
					// MothershipStructureCategories is read separately from the structures and
					// templates above, and no grouping of structures by category is done here.
					List<IDataObject> MothershipStructureCategories_array = data.GetDataObjectList("MothershipStructureCategories");
					
					if (MothershipStructureCategories_array != null)
					{
						int MothershipStructureCategories_len = MothershipStructureCategories_array.Count;
						MothershipStructureCategories_result = new List<MothershipStructureCategoriesVO>(MothershipStructureCategories_len);
						for (int MothershipStructureCategories_i = 0; MothershipStructureCategories_i < MothershipStructureCategories_len; MothershipStructureCategories_i++)
						{
							MothershipStructureCategories_result.Add(new MothershipStructureCategoriesVOSerializer().FromIDataObject(MothershipStructureCategories_array[MothershipStructureCategories_i]));
						}
					}
					else
					{
						MothershipStructureCategories_result = new List<MothershipStructureCategoriesVO>();
					}
					
					// ShopData is a single nested object like GameConfigs. It has no empty
					// default, so it holds whatever ShopDataVOSerializer returns.
					ShopDataVO ShopData_result = new ShopDataVOSerializer().FromIDataObject(data.GetDataObject("ShopData"));

					List<LeagueVO> Leagues_result = null;
					// Leagues are converted by LeagueVOSerializer and kept in source order.
					List<IDataObject> Leagues_array = data.GetDataObjectList("Leagues");
					
					if (Leagues_array != null)
					{
						int Leagues_len = Leagues_array.Count;
						Leagues_result = new List<LeagueVO>(Leagues_len);
						for (int Leagues_i = 0; Leagues_i < Leagues_len; Leagues_i++)
						{
							Leagues_result.Add(new LeagueVOSerializer().FromIDataObject(Leagues_array[Leagues_i]));
						}
					}
					else
					{
						Leagues_result = new List<LeagueVO>();
					}
					
					List<RarityVO> Rarity_result = null;
					// The singular key "Rarity" still holds a list of RarityVO entries.
					List<IDataObject> Rarity_array = data.GetDataObjectList("Rarity");
					
					if (Rarity_array != null)
					{
						int Rarity_len = Rarity_array.Count;
						Rarity_result = new List<RarityVO>(Rarity_len);
						for (int Rarity_i = 0; Rarity_i < Rarity_len; Rarity_i++)
						{
							Rarity_result.Add(new RarityVOSerializer().FromIDataObject(Rarity_array[Rarity_i]));
						}
					}
					else
					{
						Rarity_result = new List<RarityVO>();
					}
					
					List<CrateVO> Crates_result = null;
					// A null "Crates" list gives an empty list, which ToIDataObject later writes
					// back as an explicit empty list under "Crates".
					List<IDataObject> Crates_array = data.GetDataObjectList("Crates");
					
					if (Crates_array != null)
					{
						int Crates_len = Crates_array.Count;
						Crates_result = new List<CrateVO>(Crates_len);
						for (int Crates_i = 0; Crates_i < Crates_len; Crates_i++)
						{
							Crates_result.Add(new CrateVOSerializer().FromIDataObject(Crates_array[Crates_i]));
						}
					}
					else
					{
						Crates_result = new List<CrateVO>();
					}
					
					// LogConfigVOSerializer returns null for a null object, so LogConfig is null
					// when GetDataObject yields null. An object missing some keys instead gives
					// zeros and false for those keys.
					LogConfigVO LogConfig_result = new LogConfigVOSerializer().FromIDataObject(data.GetDataObject("LogConfig"));

					List<AlterVO> Alters_result = null;
					// The key is "Alters" and the element type is AlterVO. Keep this spelling,
					// since the write side uses the same string.
					List<IDataObject> Alters_array = data.GetDataObjectList("Alters");
					
					if (Alters_array != null)
					{
						int Alters_len = Alters_array.Count;
						Alters_result = new List<AlterVO>(Alters_len);
						for (int Alters_i = 0; Alters_i < Alters_len; Alters_i++)
						{
							Alters_result.Add(new AlterVOSerializer().FromIDataObject(Alters_array[Alters_i]));
						}
					}
					else
					{
						Alters_result = new List<AlterVO>();
					}
					
					List<StoneVO> Stones_result = null;
					// Stones are converted by StoneVOSerializer, one entry per source object.
					List<IDataObject> Stones_array = data.GetDataObjectList("Stones");
					
					if (Stones_array != null)
					{
						int Stones_len = Stones_array.Count;
						Stones_result = new List<StoneVO>(Stones_len);
						for (int Stones_i = 0; Stones_i < Stones_len; Stones_i++)
						{
							Stones_result.Add(new StoneVOSerializer().FromIDataObject(Stones_array[Stones_i]));
						}
					}
					else
					{
						Stones_result = new List<StoneVO>();
					}
					
					List<FeatureVO> Features_result = null;
					// Features follow the same list rule, with a null source giving an empty list.
					List<IDataObject> Features_array = data.GetDataObjectList("Features");
					
					if (Features_array != null)
					{
						int Features_len = Features_array.Count;
						Features_result = new List<FeatureVO>(Features_len);
						for (int Features_i = 0; Features_i < Features_len; Features_i++)
						{
							Features_result.Add(new FeatureVOSerializer().FromIDataObject(Features_array[Features_i]));
						}
					}
					else
					{
						Features_result = new List<FeatureVO>();
					}
					
					List<DailyRewardVO> DailyRewards_result = null;
					// DailyRewards keep their source order, since entries are added by ascending
					// index.
					List<IDataObject> DailyRewards_array = data.GetDataObjectList("DailyRewards");
					
					if (DailyRewards_array != null)
					{
						int DailyRewards_len = DailyRewards_array.Count;
						DailyRewards_result = new List<DailyRewardVO>(DailyRewards_len);
						for (int DailyRewards_i = 0; DailyRewards_i < DailyRewards_len; DailyRewards_i++)
						{
							DailyRewards_result.Add(new DailyRewardVOSerializer().FromIDataObject(DailyRewards_array[DailyRewards_i]));
						}
					}
					else
					{
						DailyRewards_result = new List<DailyRewardVO>();
					}

					List<AchievementVO> Achievements_result = null;
					// Achievements is the last field read and the last constructor argument.
					List<IDataObject> Achievements_array = data.GetDataObjectList("Achievements");
					
					if (Achievements_array != null)
					{
						int Achievements_len = Achievements_array.Count;
						Achievements_result = new List<AchievementVO>(Achievements_len);
						for (int Achievements_i = 0; Achievements_i < Achievements_len; Achievements_i++)
						{
							Achievements_result.Add(new AchievementVOSerializer().FromIDataObject(Achievements_array[Achievements_i]));
						}
					}
					else
					{
						Achievements_result = new List<AchievementVO>();
					}
				
				
				// Arguments are positional, so this order must match the
				// LoadGameDataServiceResponseVO constructor. Adding a field means a new read block
				// here, an argument at the right position, and a write block in ToIDataObject.
				return new LoadGameDataServiceResponseVO(Buildings_result, GameConfigs_result, BuildingTemplates_result, MothershipStructureTemplates_result, MothershipStructures_result, Heroes_result, HeroesLevel_result, Skills_result, Projectiles_result, Minions_result, MinionsLevel_result, VisualEffects_result, AssetResources_result, Environments_result, SkillLevel_result, PassiveSkills_result, PassiveSkillsLevel_result, MothershipStructureCategories_result, ShopData_result, Leagues_result, Rarity_result, Crates_result, LogConfig_result, Alters_result, Stones_result, Features_result, DailyRewards_result, Achievements_result);
			}
			return null;
		}
		/// <summary>
		/// A null response yields an empty data object, not null. Otherwise every list property
		/// must be non-null, since each loop reads its Count. The three single nested objects are
		/// passed to their serializers as they are.
		/// </summary>
		public override IDataObject ToIDataObject(LoadGameDataServiceResponseVO data)
		{
			IDataObject result = new DataObject();
			if (data != null)
			{
				// Elements are written in index order, the same order FromIDataObject restores
				// them in.
				List<IDataObject> Buildings_list = new List<IDataObject>();
				// Count is read once in the initializer, so the list must not change length while
				// it is being written.
				for (int Buildings_len = data.Buildings.Count, Buildings_i = 0; Buildings_i < Buildings_len; Buildings_i++)
				{
					Buildings_list.Add(new BuildingVOSerializer().ToIDataObject(data.Buildings[Buildings_i]));
				}
				// The key is added even for an empty list. Reading it back gives an empty list,
				// the same as a missing one.
				result.AddDataObjectList("Buildings", Buildings_list);
				
				// What lands under "GameConfigs" for a null GameConfigs depends on
				// GameConfigsVOSerializer.
				result.AddDataObject("GameConfigs", new GameConfigsVOSerializer().ToIDataObject(data.GameConfigs));

					// Each remaining list is written with the same serializer type that reads it
					// and under the same key, so both methods must change together.
					List<IDataObject> BuildingTemplates_list = new List<IDataObject>();
					for (int BuildingTemplates_len = data.BuildingTemplates.Count, BuildingTemplates_i = 0; BuildingTemplates_i < BuildingTemplates_len; BuildingTemplates_i++)
					{
						BuildingTemplates_list.Add(new BuildingTemplateVOSerializer().ToIDataObject(data.BuildingTemplates[BuildingTemplates_i]));
					}
					result.AddDataObjectList("BuildingTemplates", BuildingTemplates_list);
					
					List<IDataObject> MothershipStructureTemplates_list = new List<IDataObject>();
					// A null element is still passed to MothershipStructureTemplateVOSerializer,
					// so the written list keeps one entry per element.
					for (int MothershipStructureTemplates_len = data.MothershipStructureTemplates.Count, MothershipStructureTemplates_i = 0; MothershipStructureTemplates_i < MothershipStructureTemplates_len; MothershipStructureTemplates_i++)
					{
						MothershipStructureTemplates_list.Add(new MothershipStructureTemplateVOSerializer().ToIDataObject(data.MothershipStructureTemplates[MothershipStructureTemplates_i]));
					}
					result.AddDataObjectList("MothershipStructureTemplates", MothershipStructureTemplates_list);
					
					List<IDataObject> MothershipStructures_list = new List<IDataObject>();
					for (int MothershipStructures_len = data.MothershipStructures.Count, MothershipStructures_i = 0; MothershipStructures_i < MothershipStructures_len; MothershipStructures_i++)
					{
						MothershipStructures_list.Add(new MothershipStructureVOSerializer().ToIDataObject(data.MothershipStructures[MothershipStructures_i]));
					}
					result.AddDataObjectList("MothershipStructures", MothershipStructures_list);
					
					List<IDataObject> Heroes_list = new List<IDataObject>();
					// For example, Heroes with 2 entries gives Heroes_len 2 and a list of two data
					// objects from HeroVOSerializer.
					for (int Heroes_len = data.Heroes.Count, Heroes_i = 0; Heroes_i < Heroes_len; Heroes_i++)
					{
						Heroes_list.Add(new HeroVOSerializer().ToIDataObject(data.Heroes[Heroes_i]));
					}
					result.AddDataObjectList("Heroes", Heroes_list);
					
					List<IDataObject> HeroesLevel_list = new List<IDataObject>();
					for (int HeroesLevel_len = data.HeroesLevel.Count, HeroesLevel_i = 0; HeroesLevel_i < HeroesLevel_len; HeroesLevel_i++)
					{
						HeroesLevel_list.Add(new HeroLevelVOSerializer().ToIDataObject(data.HeroesLevel[HeroesLevel_i]));
					}
					// Written under "HeroesLevel", with the plural spelling the read side expects.
					result.AddDataObjectList("HeroesLevel", HeroesLevel_list);
					
					List<IDataObject> Skills_list = new List<IDataObject>();
					for (int Skills_len = data.Skills.Count, Skills_i = 0; Skills_i < Skills_len; Skills_i++)
					{
						Skills_list.Add(new SkillVOSerializer().ToIDataObject(data.Skills[Skills_i]));
					}
					result.AddDataObjectList("Skills", Skills_list);
					
					List<IDataObject> Projectiles_list = new List<IDataObject>();
					// Projectiles with 0 entries skip the loop body and still write an empty
					// "Projectiles" list.
					for (int Projectiles_len = data.Projectiles.Count, Projectiles_i = 0; Projectiles_i < Projectiles_len; Projectiles_i++)
					{
						Projectiles_list.Add(new ProjectileVOSerializer().ToIDataObject(data.Projectiles[Projectiles_i]));
					}
					result.AddDataObjectList("Projectiles", Projectiles_list);
					
					List<IDataObject> Minions_list = new List<IDataObject>();
					for (int Minions_len = data.Minions.Count, Minions_i = 0; Minions_i < Minions_len; Minions_i++)
					{
						Minions_list.Add(new MinionVOSerializer().ToIDataObject(data.Minions[Minions_i]));
					}
					result.AddDataObjectList("Minions", Minions_list);
					
					List<IDataObject> MinionsLevel_list = new List<IDataObject>();
					// Written under "MinionsLevel", the plural key the read side pairs with
					// MinionLevelVOSerializer.
					for (int MinionsLevel_len = data.MinionsLevel.Count, MinionsLevel_i = 0; MinionsLevel_i < MinionsLevel_len; MinionsLevel_i++)
					{
						MinionsLevel_list.Add(new MinionLevelVOSerializer().ToIDataObject(data.MinionsLevel[MinionsLevel_i]));
					}
					result.AddDataObjectList("MinionsLevel", MinionsLevel_list);
					
					List<IDataObject> VisualEffects_list = new List<IDataObject>();
					for (int VisualEffects_len = data.VisualEffects.Count, VisualEffects_i = 0; VisualEffects_i < VisualEffects_len; VisualEffects_i++)
					{
						VisualEffects_list.Add(new VisualEffectVOSerializer().ToIDataObject(data.VisualEffects[VisualEffects_i]));
					}
					result.AddDataObjectList("VisualEffects", VisualEffects_list);
					
					List<IDataObject> AssetResources_list = new List<IDataObject>();
					// AssetResources go out in the same index order they will be read back in.
					for (int AssetResources_len = data.AssetResources.Count, AssetResources_i = 0; AssetResources_i < AssetResources_len; AssetResources_i++)
					{
						AssetResources_list.Add(new AssetResourceVOSerializer().ToIDataObject(data.AssetResources[AssetResources_i]));
					}
					result.AddDataObjectList("AssetResources", AssetResources_list);
					
					List<IDataObject> Environments_list = new List<IDataObject>();
					for (int Environments_len = data.Environments.Count, Environments_i = 0; Environments_i < Environments_len; Environments_i++)
					{
						Environments_list.Add(new EnvironmentVOSerializer().ToIDataObject(data.Environments[Environments_i]));
					}
					result.AddDataObjectList("Environments", Environments_list);
					
					List<IDataObject> SkillLevel_list = new List<IDataObject>();
					for (int SkillLevel_len = data.SkillLevel.Count, SkillLevel_i = 0; SkillLevel_i < SkillLevel_len; SkillLevel_i++)
					{
						SkillLevel_list.Add(new SkillLevelVOSerializer().ToIDataObject(data.SkillLevel[SkillLevel_i]));
					}
					// The singular "SkillLevel" key must stay in step with FromIDataObject.
					result.AddDataObjectList("SkillLevel", SkillLevel_list);
					
					List<IDataObject> PassiveSkills_list = new List<IDataObject>();
					for (int PassiveSkills_len = data.PassiveSkills.Count, PassiveSkills_i = 0; PassiveSkills_i < PassiveSkills_len; PassiveSkills_i++)
					{
						PassiveSkills_list.Add(new PassiveSkillsVOSerializer().ToIDataObject(data.PassiveSkills[PassiveSkills_i]));
					}
					result.AddDataObjectList("PassiveSkills", PassiveSkills_list);
					
					List<IDataObject> PassiveSkillsLevel_list = new List<IDataObject>();
					// PassiveSkillsLevelVOSerializer is used on both sides, so the element layout
					// is defined in that one serializer for both directions.
					for (int PassiveSkillsLevel_len = data.PassiveSkillsLevel.Count, PassiveSkillsLevel_i = 0; PassiveSkillsLevel_i < PassiveSkillsLevel_len; PassiveSkillsLevel_i++)
					{
						PassiveSkillsLevel_list.Add(new PassiveSkillsLevelVOSerializer().ToIDataObject(data.PassiveSkillsLevel[PassiveSkillsLevel_i]));
					}
					result.AddDataObjectList("PassiveSkillsLevel", PassiveSkillsLevel_list);
					
					List<IDataObject> MothershipStructureCategories_list = new List<IDataObject>();
					// Categories are written independently of the structure lists, and no
					// cross-check between them is made here.
					for (int MothershipStructureCategories_len = data.MothershipStructureCategories.Count, MothershipStructureCategories_i = 0; MothershipStructureCategories_i < MothershipStructureCategories_len; MothershipStructureCategories_i++)
					{
						MothershipStructureCategories_list.Add(new MothershipStructureCategoriesVOSerializer().ToIDataObject(data.MothershipStructureCategories[MothershipStructureCategories_i]));
					}
					result.AddDataObjectList("MothershipStructureCategories", MothershipStructureCategories_list);
					
					// ShopData is written whole through ShopDataVOSerializer, as GameConfigs is.
					result.AddDataObject("ShopData", new ShopDataVOSerializer().ToIDataObject(data.ShopData));

					List<IDataObject> Leagues_list = new List<IDataObject>();
					for (int Leagues_len = data.Leagues.Count, Leagues_i = 0; Leagues_i < Leagues_len; Leagues_i++)
					{
						Leagues_list.Add(new LeagueVOSerializer().ToIDataObject(data.Leagues[Leagues_i]));
					}
					result.AddDataObjectList("Leagues", Leagues_list);
					
					List<IDataObject> Rarity_list = new List<IDataObject>();
					for (int Rarity_len = data.Rarity.Count, Rarity_i = 0; Rarity_i < Rarity_len; Rarity_i++)
					{
						Rarity_list.Add(new RarityVOSerializer().ToIDataObject(data.Rarity[Rarity_i]));
					}
					// The list goes under the singular key "Rarity", which is what the read side
					// looks for.
					result.AddDataObjectList("Rarity", Rarity_list);
					
					List<IDataObject> Crates_list = new List<IDataObject>();
					for (int Crates_len = data.Crates.Count, Crates_i = 0; Crates_i < Crates_len; Crates_i++)
					{
						Crates_list.Add(new CrateVOSerializer().ToIDataObject(data.Crates[Crates_i]));
					}
					// Round-trip example: a response read without "Crates" has an empty list, so
					// this writes "Crates" with an empty list.
					result.AddDataObjectList("Crates", Crates_list);
					
					// A null LogConfig becomes an empty data object here, as
					// LogConfigVOSerializer.ToIDataObject shows. It reads back as a LogConfigVO of
					// zeros and false, not as null.
					result.AddDataObject("LogConfig", new LogConfigVOSerializer().ToIDataObject(data.LogConfig));

					List<IDataObject> Alters_list = new List<IDataObject>();
					for (int Alters_len = data.Alters.Count, Alters_i = 0; Alters_i < Alters_len; Alters_i++)
					{
						Alters_list.Add(new AlterVOSerializer().ToIDataObject(data.Alters[Alters_i]));
					}
					// Written under "Alters", the spelling the read side uses.
					result.AddDataObjectList("Alters", Alters_list);
					
					List<IDataObject> Stones_list = new List<IDataObject>();
					for (int Stones_len = data.Stones.Count, Stones_i = 0; Stones_i < Stones_len; Stones_i++)
					{
						Stones_list.Add(new StoneVOSerializer().ToIDataObject(data.Stones[Stones_i]));
					}
					result.AddDataObjectList("Stones", Stones_list);
					
					List<IDataObject> Features_list = new List<IDataObject>();
					// Each FeatureVO is converted by a fresh FeatureVOSerializer, as in every loop
					// of this method.
					for (int Features_len = data.Features.Count, Features_i = 0; Features_i < Features_len; Features_i++)
					{
						Features_list.Add(new FeatureVOSerializer().ToIDataObject(data.Features[Features_i]));
					}
					result.AddDataObjectList("Features", Features_list);
					
					List<IDataObject> DailyRewards_list = new List<IDataObject>();
					// DailyRewards with 7 entries give DailyRewards_len 7 and seven data objects
					// in the same order.
					for (int DailyRewards_len = data.DailyRewards.Count, DailyRewards_i = 0; DailyRewards_i < DailyRewards_len; DailyRewards_i++)
					{
						DailyRewards_list.Add(new DailyRewardVOSerializer().ToIDataObject(data.DailyRewards[DailyRewards_i]));
					}
					result.AddDataObjectList("DailyRewards", DailyRewards_list);

					List<IDataObject> Achievements_list = new List<IDataObject>();
					for (int Achievements_len = data.Achievements.Count, Achievements_i = 0; Achievements_i < Achievements_len; Achievements_i++)
					{
						Achievements_list.Add(new AchievementVOSerializer().ToIDataObject(data.Achievements[Achievements_i]));
					}
					// Achievements is written last. Key order here does not affect reading, which
					// looks up each field by key.
					result.AddDataObjectList("Achievements", Achievements_list);
			}
			return result;
		}
	}
}
