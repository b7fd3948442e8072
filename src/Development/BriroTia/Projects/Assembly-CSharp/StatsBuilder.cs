/*
 * Builds the stat rows shown for a structure that unlocks a building, or for a hero, comparing the
 * current level with the next. Both public methods pick a current and a next level record and pass
 * their values to AddAttackStats. AddAttackStats adds rows in a fixed order: health, damage, then
 * damage per second and rate, area damage and range. Add creates each row with an icon and a
 * localized name. At the last level, next equals current.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class StatsBuilder
    {
        [Inject] private GameDataModel gameDataModel;
        [Inject] private GlobalResourcesManager globalResourcesManager;

        public IList<BuildingStatsItem> CreateBuildingStatsItem(MothershipStructureLevelVO structure, BuildingStatsItem.Factory factory)
        {
            var items = new List<BuildingStatsItem>();
            // Only the unlock-building perk produces rows; every other perk returns an empty list.
            if (structure.StructureTemplate.PerkType == PerkType.UnlockBuilding)
            {
                var levels = gameDataModel.BuildingModel.Get(structure.StructureTemplate.PerkValue).Levels;
                // The level is clamped to at least 1, so a level 0 structure shows the level 1
                // building. That level key must exist.
                BuildingVO current = levels[Mathf.Max(1, structure.Level)];
                BuildingVO next;
                // For level 0, this lookup also reads level 1, so current and next are the same
                // record.
                bool hasNext = levels.TryGetValue(structure.Level + 1, out next);
                if (!hasNext)
                {
                    next = current;
                }
                AddAttackStats(items, factory, globalResourcesManager, hasNext,
                    current.Health, current.AttackValue, current.AttackRate, current.AOEMultiplier, current.AttackRange,
                    next.Health, next.AttackValue, next.AttackRate, next.AOEMultiplier, next.AttackRange);
            }
            return items;
        }

        public IList<BuildingStatsItem> CreateBuildingStatsItem(UserHeroVO hero, BuildingStatsItem.Factory factory, GlobalResourcesManager resources, bool displayUpgrade)
        {
            var items = new List<BuildingStatsItem>();
            var levels = hero.HeroVO.Levels;
            HeroLevelVO current;
            HeroLevelVO next;
            bool hasNext = levels.TryGetValue(hero.Level + 1, out next);
            // If the hero's own level is missing, the next level's record stands in for it.
            if (!levels.TryGetValue(hero.Level, out current))
            {
                current = next;
            }
            if (!hasNext)
            {
                next = current;
            }
            // An upgrade is shown only when the caller asks for it and a next level exists.
            AddAttackStats(items, factory, resources, displayUpgrade && hasNext,
                current.Health, current.AttackValue, current.AttackRate, current.AOEMultiplier, current.AttackRange,
                next.Health, next.AttackValue, next.AttackRate, next.AOEMultiplier, next.AttackRange);
            return items;
        }

        private void AddAttackStats(List<BuildingStatsItem> items, BuildingStatsItem.Factory factory, GlobalResourcesManager resources, bool displayUpgrade,
            float health, float attack, float rate, float aoe, List<float> range,
            float nextHealth, float nextAttack, float nextRate, float nextAoe, List<float> nextRange)
        {
            // Health is always the first row and, like damage, is shown as an integer.
            Add(items, factory, resources, "rc_ui_icon_stat_hp", "RC_GENERAL_PANEL_009", health, nextHealth, displayUpgrade, true);
            // Without a positive attack, health is the only row.
            if (attack <= 0f)
            {
                return;
            }
            Add(items, factory, resources, "rc_ui_icon_stat_dmg", "RC_GENERAL_PANEL_091", attack, nextAttack, displayUpgrade, true);
            if (rate > 0f)
            {
                // Damage per second is attack divided by rate, and the rate row shows 1 divided by
                // rate. Example: attack 30 and rate 1.5 give 20 and about 0.67.
                Add(items, factory, resources, "rc_ui_icon_stat_dps", "RC_GENERAL_PANEL_011", attack / rate, nextAttack / nextRate, displayUpgrade, false);
                Add(items, factory, resources, "rc_ui_icon_stat_rate", "RC_GENERAL_PANEL_092", 1f / rate, 1f / nextRate, displayUpgrade, false);
            }
            if (aoe > 0f)
            {
                // Area damage is the multiplier times attack. Example: 0.5 with attack 30 gives
                // 15.
                Add(items, factory, resources, "rc_ui_icon_stat_area_dmg", "RC_GENERAL_PANEL_097", aoe * attack, nextAoe * nextAttack, displayUpgrade, false);
            }
            if (range.Count > 0)
            {
                // The last range entry is shown, so the next level's range list must not be empty
                // either.
                Add(items, factory, resources, "rc_ui_icon_stat_rng", "RC_GENERAL_PANEL_012", range[range.Count - 1], nextRange[nextRange.Count - 1], displayUpgrade, false);
            }
        }

        private void Add(List<BuildingStatsItem> items, BuildingStatsItem.Factory factory, GlobalResourcesManager resources, string icon, string nameKey,
            float value, float nextValue, bool displayUpgrade, bool integer)
        {
            Sprite sprite;
            // A missing icon leaves the sprite null, but the row is still created.
            resources.AssetResources.Icons.TryGetValue(icon, out sprite);
            BuildingStatsItem item = factory.Create();
            item.Init(sprite, nameKey.ToLocalizedString(), value, nextValue, displayUpgrade, integer);
            items.Add(item);
        }
    }
}
