/*
 * Keeps the player's mothership state together with the static structure and category tables it is
 * read against, and answers which structures exist, unlock or can be upgraded. The Fill methods
 * load templates and categories into two dictionaries. UpdateStructuresLevel, which Init also
 * runs, links each structure in a received MothershipVO to its template, adds zeroed Idle entries
 * for templates the mothership lacks, stores the result and fires the changed signal. Many queries
 * read Mothership.Structures and each entry's StructureTemplate without null checks, so they
 * depend on that order. A category is tied to the UnlockStructure template whose PerkValue is the
 * category Id, and each level of that template lists in PerkValues the Ids of sub-structure level
 * entries.
 */
using System;
using System.Collections.Generic;

namespace BriroTia
{
    public class MothershipModel
    {
        readonly ModelSignal.MothershipChangedSignal mothershipChangedSignal;
        readonly PlayerModel playerModel;
        readonly ServerModel serverModel;
        /// <summary>
        /// Static structure templates keyed by template Id, filled by FillStructuresInfos; their
        /// Levels tables are what GetMothershipStructureVO searches.
        /// </summary>
        readonly IDictionary<int, MothershipStructureTemplateVO> mothershipStructureTemplateDict;
        /// <summary>
        /// Category definitions keyed by category Id; each one's SubStructuresIds lists the
        /// template Ids of the sub-structures it groups.
        /// </summary>
        readonly IDictionary<int, MothershipStructureCategoriesVO> mothershipStructureCategoriesDict;

        public bool IsInit { get; private set; }
        public MothershipVO Mothership { get; private set; }

        /// <summary>
        /// Both tables start empty and Mothership stays null, so the Fill methods and Init must run
        /// before any query that dereferences Mothership.
        /// </summary>
        public MothershipModel(PlayerModel playerModel, ServerModel serverModel, ModelSignal.MothershipChangedSignal mothershipChangedSignal)
        {
            IsInit = false;
            this.playerModel = playerModel;
            this.serverModel = serverModel;
            this.mothershipChangedSignal = mothershipChangedSignal;
            this.mothershipStructureTemplateDict = new Dictionary<int, MothershipStructureTemplateVO>();
            this.mothershipStructureCategoriesDict = new Dictionary<int, MothershipStructureCategoriesVO>();
        }

        /// <summary>
        /// Call after FillStructuresInfos, because the linking pass only attaches templates that
        /// are already loaded. IsInit is raised after the changed signal has fired, so handlers of
        /// that first signal still read false.
        /// </summary>
        public void Init(MothershipVO mothership)
        {
            this.UpdateStructuresLevel(mothership);
            this.IsInit = true;
        }

        public void FillStructuresInfos(List<MothershipStructureTemplateVO> list)
        {
            // Clearing first makes each call a full replacement, and Add throws ArgumentException
            // if the list repeats an Id.
            this.mothershipStructureTemplateDict.Clear();
            foreach (var vo in list)
            {
                this.mothershipStructureTemplateDict.Add(vo.Id, vo);
            }
        }

        /// <summary>
        /// Returns the first Upgrading structure whose EndUpgradeTime is still after the server
        /// clock, so an upgrade whose time has passed is skipped. Returns null when none matches or
        /// when Mothership is not set yet.
        /// </summary>
        public MothershipStructureLevelVO GetUpgradingStructure()
        {
            if (this.Mothership != null)
            {
                foreach (var structure in this.Mothership.Structures)
                {
                    if (structure.Status == MothershipStructureStatus.Upgrading && structure.EndUpgradeTime > this.serverModel.UTCTime.Value)
                    {
                        return structure;
                    }
                }
            }

            return null;
        }

        public MothershipStructureTemplateVO GetStructure(int id)
        {
            MothershipStructureTemplateVO structureInfos;
            return this.mothershipStructureTemplateDict.TryGetValue(id, out structureInfos) ? structureInfos : null;
        }

        /// <summary>
        /// Returns a new list, so callers can change it without touching the dictionary; its order
        /// is the dictionary's enumeration order, which is not defined.
        /// </summary>
        public List<MothershipStructureTemplateVO> GetStructures()
        {
            List<MothershipStructureTemplateVO> structures =
                new List<MothershipStructureTemplateVO>(this.mothershipStructureTemplateDict.Values);
            return structures;
        }

        public List<MothershipStructureTemplateVO> GetOrderedMothershipStructures()
        {
            List<MothershipStructureTemplateVO> mothershipStructures =
                new List<MothershipStructureTemplateVO>(this.mothershipStructureTemplateDict.Values);
            IComparer<MothershipStructureTemplateVO> mothershipOrderClass = new MothershipPanelOrderingClass();
            // Sorts by ascending SortOrder; List.Sort is not stable, so templates that share a
            // SortOrder can come out in any order.
            mothershipStructures.Sort(mothershipOrderClass);
            return mothershipStructures;
        }

        /// <summary>
        /// Follows the same replace-on-each-call rule as FillStructuresInfos and throws
        /// ArgumentException on a repeated category Id.
        /// </summary>
        public void FillCategoriesInfos(List<MothershipStructureCategoriesVO> list)
        {
            this.mothershipStructureCategoriesDict.Clear();
            foreach (var vo in list)
            {
                this.mothershipStructureCategoriesDict.Add(vo.Id, vo);
            }
        }

        public MothershipStructureCategoriesVO GetCategory(int id)
        {
            MothershipStructureCategoriesVO categoryInfos;
            return this.mothershipStructureCategoriesDict.TryGetValue(id, out categoryInfos) ? categoryInfos : null;
        }

        public List<MothershipStructureCategoriesVO> GetCategories()
        {
            List<MothershipStructureCategoriesVO> categories =
                new List<MothershipStructureCategoriesVO>(this.mothershipStructureCategoriesDict.Values);
            return categories;
        }

        public List<MothershipStructureLevelVO> GetCategoryStructures(int categoryId)
        {
            List<MothershipStructureLevelVO> structures = new List<MothershipStructureLevelVO>();

            // The indexer throws KeyNotFoundException for an unknown category id, unlike
            // GetCategory, which returns null.
            List<int> SubStructuresIds = mothershipStructureCategoriesDict[categoryId].SubStructuresIds;

            foreach (int structureId in SubStructuresIds)
            {
                // Looks up the mothership entry by template Id, so a sub-structure with no entry
                // adds null to the result.
                structures.Add(Get(structureId));
            }

            return structures;
        }

        /// <summary>
        /// Returns the key of the first category whose SubStructuresIds contains the template Id,
        /// or -1 when no category does; IsNotACategoryStructure relies on that -1.
        /// </summary>
        public int GetCategoryId(int subStructureTemplateId)
        {
            foreach (var item in mothershipStructureCategoriesDict.Keys)
            {
                if (mothershipStructureCategoriesDict[item].SubStructuresIds.Contains(subStructureTemplateId))
                {
                    return item;
                }
            }

            return -1;
        }

        public bool IsASubStructure(int templateId)
        {
            foreach (var item in mothershipStructureCategoriesDict.Keys)
            {
                if (mothershipStructureCategoriesDict[item].SubStructuresIds.Contains(templateId))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Matches on TemplateId rather than a level Id and returns the first match; there is no
        /// null check on Mothership.
        /// </summary>
        public MothershipStructureLevelVO Get(int id)
        {
            foreach (var structure in Mothership.Structures)
                if (structure.TemplateId == id)
                {
                    return structure;
                }

            return null;
        }

        /// <summary>
        /// Returns the Level of the first structure whose template perk is TownHall, or 1 when
        /// there is none. Each entry must have StructureTemplate set.
        /// </summary>
        public int GetTownHallLevel()
        {
            foreach (var structure in this.Mothership.Structures)
                if (structure.StructureTemplate.PerkType == PerkType.TownHall)
                {
                    return structure.Level;
                }

            return 1;
        }

        public List<MothershipStructureLevelVO> Get(PerkType type)
        {
            var structures = new List<MothershipStructureLevelVO>();
            foreach (var structure in this.Mothership.Structures)
                if (structure.StructureTemplate.PerkType == type)
                {
                    structures.Add(structure);
                }

            return structures;
        }

        /// <summary>
        /// Mutates the passed VO in place, so every loaded template ends up linked to an entry in
        /// Structures, either a matching received one or a new placeholder.
        /// </summary>
        public void UpdateStructuresLevel(MothershipVO mothershipVO)
        {
            List<MothershipStructureTemplateVO> structures = this.GetStructures();

            foreach (MothershipStructureTemplateVO item in structures)
            {
                bool found = false;
                foreach (MothershipStructureLevelVO structureLevel in mothershipVO.Structures)
                {
                    // Only the first entry with this TemplateId gets linked.
                    if (structureLevel.TemplateId == item.Id)
                    {
                        structureLevel.StructureTemplate = item;
                        found = true;
                        break;
                    }
                }
                // A template with no entry from the server gets a zeroed Idle entry, so later
                // lookups by template Id find a structure.
                if (!found)
                {
                    var structure = new MothershipStructureLevelVO(item.Id, 0, 0, MothershipStructureStatus.Idle);
                    structure.StructureTemplate = item;
                    mothershipVO.Structures.Add(structure);
                }
            }

            // Mothership is replaced before Fire so that signal handlers read the new structures.
            this.Mothership = mothershipVO;
            this.mothershipChangedSignal.Fire();
        }

        /// <summary>
        /// Maps each available top-level template to a level number tied to the given town hall
        /// level. The value is 1 when the template's MinCoreLevel matches, and Key + 1 of a level
        /// entry whose MinTownHallLevel matches.
        /// </summary>
        public Dictionary<MothershipStructureTemplateVO, int> GetTownHallLevelUnlockList(int level)
        {
            var structuresTemplates = new Dictionary<MothershipStructureTemplateVO, int>();
            List<MothershipStructureTemplateVO> structures = this.GetStructures();

            foreach (var template in structures)
            {
                // Skips sub-structures listed in any category and templates whose IsAvailable is
                // false.
                if (template.IsAvailable && !IsASubStructure(template.Id)) 
                {
                    if (template.MinCoreLevel == level)
                    {
                        structuresTemplates.Add(template, 1);
                    }
                    // Each matching level entry overwrites the value, so the last one enumerated
                    // wins. For example, an entry keyed 2 with MinTownHallLevel 5 gives 3 for
                    // level 5, replacing a 1 set above.
                    foreach (var item in template.Levels)   
                    {
                        if (item.Value.MinTownHallLevel == level)
                        {
                            if (!structuresTemplates.ContainsKey(template))
                            {
                                structuresTemplates.Add(template, item.Key + 1);
                            }
                            else
                            {
                                structuresTemplates[template] = item.Key + 1;
                            }
                        }
                    }
                }

            }
            return structuresTemplates;
        }

        /// <summary>
        /// Maps each mothership structure's template to the Level of its level entries whose Id
        /// appears in the given category level's PerkValues, and skips templates that are not
        /// available.
        /// </summary>
        public Dictionary<MothershipStructureTemplateVO, int> GetCategoryIdUnlockList(MothershipStructureVO categoryStructureVO)
        {
            var structuresTemplates = new Dictionary<MothershipStructureTemplateVO, int>();

            for (int i = 0; i < Mothership.Structures.Count; i++)
            {
                MothershipStructureLevelVO item = Mothership.Structures[i];
                // Indexes Levels by keys 1 to Count, so the keys must run contiguously from 1 or
                // the lookup throws KeyNotFoundException.
                for (int j = 1; j <= item.StructureTemplate.Levels.Count; j++)
                {
                    MothershipStructureVO value = item.StructureTemplate.Levels[j];
                    if (categoryStructureVO.PerkValues.Contains(value.Id))
                    {
                        if (item.StructureTemplate.IsAvailable)
                        {
                            if (!structuresTemplates.ContainsKey(item.StructureTemplate))
                            {
                                structuresTemplates.Add(item.StructureTemplate, value.Level);
                            }
                            else
                            {
                                // A later match overwrites an earlier one, so the highest matching
                                // key decides the stored Level.
                                structuresTemplates[item.StructureTemplate] = value.Level;   
                            }
                        }
                    }
                }
            }

            return structuresTemplates;
        }

        public bool IsUpgradable(int id, int templateId)
        {
            // id is a level entry Id, searched across all templates, and templateId is the
            // structure's template Id.
            var targetedLevel = GetMothershipStructureVO(id);
            // An unknown id means no town hall requirement, so the check below passes with 0.
            var currentMinLevel = targetedLevel == null ? 0 : targetedLevel.MinTownHallLevel;

            // Townhall is too low level for the the user to upgrade the structure
            if (currentMinLevel > GetTownHallLevel())
            {
                return false;
            }

            // For structures outside any category, an unknown level entry is allowed. Otherwise
            // only town hall entries are gated further, by comparing PerkValues[0] with the player
            // level.
            if (IsNotACategoryStructure(templateId))
            {
                if (targetedLevel == null)
                {
                    return true;
                }

                MothershipStructureTemplateVO mothershipStructureTemplateVO = GetStructure(targetedLevel.MothershipStructureTemplateId);

                return !(mothershipStructureTemplateVO.PerkType == PerkType.TownHall &&
                         targetedLevel.PerkValues[0] > playerModel.Level.Value);
            }

            // Resolves the UnlockStructure template that owns this sub-structure's category; a
            // null result leads to NullReferenceException on the next access.
            MothershipStructureTemplateVO categoryTemplate = GetCategoryTemplate(GetCategoryId(templateId));

            MothershipStructureLevelVO categoryStructureLevelVO = null;
            // The loop has no break, so if several entries share the category template's Id, the
            // last one is used.
            foreach (var structure in Mothership.Structures)
            {
                if (structure.TemplateId == categoryTemplate.Id)
                {
                    categoryStructureLevelVO = structure;
                }
            }

            if (categoryStructureLevelVO != null)
            {
                foreach (var item in categoryTemplate.Levels)
                {
                    // Only category levels already reached count. For example, with the category
                    // structure at level 2, level entries of Level 1 and 2 are checked but Level 3
                    // is not.
                    if (categoryStructureLevelVO.Level >= item.Value.Level)
                    {
                        for (int i = 0; i < item.Value.PerkValues.Count; i++)
                        {
                            var mothershipStructureVO = GetMothershipStructureVO(item.Value.PerkValues[i]);
                            if (templateId == mothershipStructureVO.MothershipStructureTemplateId)
                            {
                                // Returns true when a reached category level offers this
                                // sub-structure at a higher Level than the targeted entry, or
                                // offers it at all when id is -1. For example, a targeted Level 1
                                // against an offered Level 2 gives true.
                                if (id == -1 || targetedLevel.Level < mothershipStructureVO.Level)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        public bool IsNotACategoryStructure(int templateId)
        {
            return GetCategoryId(templateId) == -1;
        }

        /// <summary>
        /// Returns true in two cases. The first is when the template is listed only at category
        /// levels not yet reached and one of them offers a Level above the targeted entry, or any
        /// Level when id is -1. The second is when no category level lists it at all, which
        /// includes a category with no mothership entry.
        /// </summary>
        public bool IsSubStructureLocked(int id, int templateId)
        {
            bool originFound = false;
            bool previousSubStructurefound = false;
            bool currentSubStructurefound = false;

            MothershipStructureTemplateVO categoryTemplate = GetCategoryTemplate(GetCategoryId(templateId));

            MothershipStructureLevelVO categoryStructureLevelVO = null;
            MothershipStructureVO targetedMothershipStructureVO = GetMothershipStructureVO(id);

            foreach (var structure in Mothership.Structures)
            {
                if (structure.TemplateId == categoryTemplate.Id)
                {
                    categoryStructureLevelVO = structure;
                }
            }

            if (categoryStructureLevelVO != null)
            {
                foreach (var item in categoryTemplate.Levels)
                {
                    for (int i = 0; i < item.Value.PerkValues.Count; i++)
                    {
                        var templateStructureVO = GetMothershipStructureVO(item.Value.PerkValues[i]);
                        if (templateId == templateStructureVO.MothershipStructureTemplateId)
                        {
                            originFound = true;

                            // For example, with the category structure at level 1, a listing under
                            // category level 2 takes the first branch and a listing under level 1
                            // takes the else branch.
                            if (categoryStructureLevelVO.Level < item.Value.Level)
                            {
                                // An id of -1 skips the comparison, so
                                // targetedMothershipStructureVO is only read when id names an
                                // entry.
                                if (id == -1 || targetedMothershipStructureVO.Level < templateStructureVO.Level)
                                {
                                    currentSubStructurefound = true;
                                }
                            }
                            else
                            {
                                previousSubStructurefound = true;
                            }
                        }
                    }
                }
            }

            return (!previousSubStructurefound && currentSubStructurefound) || !originFound;
        }

        /// <summary>
        /// Searches linearly through every template's Levels for the level entry with this Id,
        /// returns the first match, and returns null when no entry has it.
        /// </summary>
        private MothershipStructureVO GetMothershipStructureVO(int id)
        {
            List<MothershipStructureTemplateVO> structures = GetStructures();

            foreach (var item in structures)
            {
                foreach (var value in item.Levels)
                {
                    if (value.Value.Id == id)
                    {
                        return value.Value;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first UnlockStructure template, in dictionary order, whose PerkValue equals
        /// the category Id, or null when none does.
        /// </summary>
        public MothershipStructureTemplateVO GetCategoryTemplate(int categoryId)
        {
            List<MothershipStructureTemplateVO> structures = GetStructures();

            foreach (var item in structures)
            {
                if (item.PerkType == PerkType.UnlockStructure)
                {
                    if (item.PerkValue == categoryId)
                    {
                        return item;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns a two-element object array: the category template's localized Name and the
        /// Levels key of the category level that lists this sub-structure at levelTargetted.
        /// Returns null when no level does.
        /// </summary>
        public object[] GetCategoryRequieredToUnlockStructure(int levelTargetted, int templateId)
        {
            // templateId must belong to a category, because the loop below dereferences the
            // category template without a null check.
            MothershipStructureTemplateVO templateVO = GetCategoryTemplate(GetCategoryId(templateId));

            foreach (var item in templateVO.Levels)
            {
                for (int i = 0; i < item.Value.PerkValues.Count; i++)
                {
                    var templateStructureVO = GetMothershipStructureVO(item.Value.PerkValues[i]);
                    if (templateStructureVO.MothershipStructureTemplateId == templateId &&
                        templateStructureVO.Level == levelTargetted)
                    {
                        return new object[] { templateVO.Name.ToLocalizedString(), item.Key };
                    }
                }
            }

            return null;
        }
    }

    public class MothershipPanelOrderingClass : IComparer<MothershipStructureTemplateVO>
    {
        public int Compare(MothershipStructureTemplateVO x, MothershipStructureTemplateVO y)
        {
            int ordering = 0;
            // Orders by ascending SortOrder only, and equal SortOrder compares as 0.
            if (ordering == 0) ordering = x.SortOrder.CompareTo(y.SortOrder);
            return ordering;
        }
    }
}
