/*
 * Lists the structures in the category that the shown structure's PerkValue names, as clickable
 * items. OnActivated subscribes Close to mothership changes and, when level data is present,
 * builds one item for each available structure, followed by placeholder items. Clicking an item
 * fires the command that shows that structure's info. OnDeactivated unhooks the click handlers and
 * destroys every item.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using System.Collections.Generic;

namespace BriroTia
{
  public class MothershipSubStuctureInfoPanelContent : BaseMothershipStucturePanelContent
  {
    [Inject]
    GameDataModel gameDataModel;

    [Inject]
    ShowMothershipStuctureInfoPanelContentCommand showMothershipStuctureInfoPanelContentCommand;

    [Inject]
    ModelSignal.MothershipChangedSignal mothershipChangedSignal;

    [Inject]
    UISignal.HidePopupSignal hidePopupSignal;

    [Inject]
    StructureInfoItem.Factory structureInfoItemFactory;

    [Inject]
    ShowConvertResourcesSmallCommand showConvertResourcesSmallCommand;

    [SerializeField]
    Transform subStructuresHolder = null;

    /// <summary>
    /// Holds every created item, placeholders included, so OnDeactivated can unhook and destroy
    /// them all.
    /// </summary>
    List<StructureInfoItem> structureInfoItemList = new List<StructureInfoItem>();

    public override void OnActivated()
    {
      base.OnActivated();
      mothershipChangedSignal += Close;
      if (structureLevelVO != null)
      {
        BuildView();
      }
    }

    void OnDestroy(){

    }

    void BuildView()
    {
      var structures = mothershipModel.GetCategoryStructures(structureLevelVO.StructureTemplate.PerkValue);
      var i = 0;
      foreach (var structureLevel in structures)
      {
        // Structures whose template is not available get no item.
        if (structureLevel.StructureTemplate.IsAvailable)
        {
          StructureInfoItem newStructureInfoItem = structureInfoItemFactory.Create();
          // Level 0 passes -1 instead of a level id; otherwise the id at Levels[Level] is passed.
          newStructureInfoItem.Init(structureLevel.Level == 0 ? -1 : mothershipModel.GetStructure(structureLevel.TemplateId).Levels[structureLevel.Level].Id, structureLevel);
          newStructureInfoItem.OnClickAction += OnClick;
          // The counter advances only for created items, so the third available structure is
          // tagged StructureInfo_02 even if unavailable ones came before it.
          newStructureInfoItem.MainButton.Tag = "StructureInfo_" + i.ToString("00");
          i++;
          structureInfoItemList.Add(newStructureInfoItem);
          newStructureInfoItem.transform.SetParent(subStructuresHolder, false);
        }
      }

      // PerkValue 0 takes the arsenal placeholder count; any other value takes the workshop count.
      var comingSoonCount = structureLevelVO.StructureTemplate.PerkValue == 0
        ? gameDataModel.GameConfigs.ComingSoonArsenalStructures
        : gameDataModel.GameConfigs.ComingSoonWorkshopStructures;

      for (var j = 0; j < comingSoonCount; j++)
      {
        // Placeholders get no click handler and no tag.
        StructureInfoItem newStructureInfoItem = structureInfoItemFactory.Create();
        newStructureInfoItem.InitAsComingSoon();
        newStructureInfoItem.transform.SetParent(subStructuresHolder, false);
        structureInfoItemList.Add(newStructureInfoItem);
      }
    }

    void OnClick(MothershipStructureLevelVO vo)
    {
      showMothershipStuctureInfoPanelContentCommand.Fire(vo);
    }

    void Close()
    {
      hidePopupSignal.Fire(Popup.Panel);
    }

    public override void OnDeactivated()
    {
      base.OnDeactivated();
      mothershipChangedSignal -= Close;
      // Handlers are removed before the items are destroyed, and the list is cleared afterwards
      // for the next build.
      foreach (StructureInfoItem structureInfoItem in structureInfoItemList)
      {
        structureInfoItem.OnClickAction -= OnClick;
      }

      foreach (StructureInfoItem structureInfoItem in structureInfoItemList)
      {
        Object.Destroy(structureInfoItem.transform.gameObject);
      }
      structureInfoItemList.Clear();

    }
  }
}
