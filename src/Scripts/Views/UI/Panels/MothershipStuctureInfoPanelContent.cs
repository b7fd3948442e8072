/*
 * Shows the info panel for a single mothership structure. OnActivated first sets the level and
 * promote indicators. It then shows either a flat icon, for a substructure, or a room render
 * thumbnail with the camera anchored on the template. Next it fills the description and XP labels
 * and adds the stat rows that StatsBuilder creates. Finally it sets the type label, subscribes
 * Close to mothership changes and calls UpdatePromoteStatus for the upgrade button. OnDeactivated
 * undoes the anchor and the subscription and destroys the stat rows; OnDestroy releases the render
 * texture if one was taken.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using System.Collections.Generic;

namespace BriroTia
{
	public class MothershipStuctureInfoPanelContent : BaseMothershipStucturePanelContent
	{
		[Inject]
		GameDataModel gameDataModel;

		[Inject]
		GlobalResourcesManager globalResources;

		[Inject]
		ModelSignal.MothershipChangedSignal mothershipChangedSignal;

		[Inject]
		UISignal.HidePopupSignal hidePopupSignal;

    [Inject]
    BuildingStatsItem.Factory buildingStatsItemfactory;

    [Inject]
    TextureRenderSystem textureRenderSystem;

    [Inject]
    StatsBuilder statsBuilder;

    [Inject]
    UISignal.SetRoomCameraAnchorSignal setRoomCameraAnchorSignalTrigger;

    [SerializeField]
    Sprite[] upgradeButtonSprites = null;

    [SerializeField]
    Image upgradeButtonBackground = null;

    public GameObject upgradeButton = null;

    public PriceComponent priceUpgrade;

    public RagnaUIText upgradeButtonText;

		public RectTransform statsContainer;

		public RagnaUIText typeBuildingLabel;

    public RagnaUIText descriptionLabel;

    public RagnaUIText levelLabel;

    public RagnaUIText xpUpgradeGiveLabel;

    public RagnaUIText xpGainLabel;

    [SerializeField]
    RagnaUIText upgradeTimeLabel = null;
    
    [SerializeField]
    RagnaUIText typeTitleLabel = null;

    [SerializeField]
    RawImage icon = null;

    [SerializeField]
    RawImage thumbnail = null;
    /// <summary>
    /// Acquired only on the thumbnail path, so for a substructure it stays null and OnDestroy
    /// releases nothing.
    /// </summary>
    TextureRenderSystem.TextureRenderSystemInfos renderSystem = null;

    [SerializeField]
    GameObject levelBox;

    [SerializeField]
    RagnaUIText promoteLabel;

    [SerializeField]
    UnityEngine.UI.Image promoteSliderFill;

    [SerializeField]
    UnityEngine.UI.Image promoteIcon;

    [SerializeField]
    Sprite[] promoteSliderSprites;

    [SerializeField]
    Sprite[] promoteIconSprites;

    [SerializeField]
    Animator upgradableAnimator; 

		/// <summary>
		/// Stat rows built on activation and destroyed on deactivation; OnDeactivated reads it
		/// without a null check, so it needs a prior OnActivated.
		/// </summary>
		IList<BuildingStatsItem> statItemList;

		/// <summary>
		/// Recomputed on each activation from the template id; it picks the icon or the thumbnail
		/// display.
		/// </summary>
		bool isASubStructure;

		public override void OnActivated()
		{
			base.OnActivated();
      levelLabel.text = structureLevelVO.Level.ToString();
      levelBox.SetActive(structureLevelVO.Level > 0);
      // Level 0 has no built level, so -1 is passed; otherwise the id of Levels[Level] is used.
      var structureId = structureLevelVO.Level == 0 ? -1 : mothershipModel.GetStructure(structureLevelVO.TemplateId).Levels[structureLevelVO.Level].Id;
      var isUpgradable = mothershipModel.IsUpgradable(structureId, structureLevelVO.TemplateId);
      if (isUpgradable)
      {
        promoteSliderFill.gameObject.SetActive(true);
        promoteIcon.gameObject.SetActive(true);
        promoteLabel.text = structureLevelVO.Level == 0
            ? "RC_GENERAL_PANEL_199".ToLocalizedString() 
            : "RC_GENERAL_PANEL_191".ToLocalizedString();
        // Index 1 of both sprite arrays is the upgradable look.
        promoteSliderFill.sprite = promoteSliderSprites[1];
        promoteIcon.sprite = promoteIconSprites[1];
        // Shine is set only while the animator's object is active, and only to true.
        if(upgradableAnimator.gameObject.activeSelf){
           upgradableAnimator.SetBool("Shine", isUpgradable);
        }
      }
      else
      {
        promoteSliderFill.gameObject.SetActive(false);
        promoteIcon.gameObject.SetActive(false);
      }

			isASubStructure = mothershipModel.IsASubStructure(structureLevelVO.TemplateId);

			icon.gameObject.SetActive(isASubStructure);
			thumbnail.gameObject.SetActive(!isASubStructure);
			if (isASubStructure)
			{
				// A substructure shows the icon of the building that its template's PerkValue
				// refers to.
				icon.texture = globalResources.GetResourceById<Texture2D>(gameDataModel.BuildingModel.Get(structureLevelVO.StructureTemplate.PerkValue).IconId);
			}else{
        renderSystem = textureRenderSystem.GetRenderSystem(TextureRenderSystemID.MothershipRoom);
        thumbnail.texture = renderSystem.GetTexture(256);
        // The camera is anchored only on this path, yet OnDeactivated always fires false with -1.
        setRoomCameraAnchorSignalTrigger.Fire(true, structureLevelVO.TemplateId);
      }
      
      // {0} in the localized description is filled with the first perk value only.
      descriptionLabel.text = string.Format(structureLevelVO.CurrentLevel.PerkDescription.ToLocalizedString(), structureLevelVO.CurrentLevel.PerkValues[0]);
      xpUpgradeGiveLabel.text = "RC_GENERAL_PANEL_128".ToLocalizedString();
      xpGainLabel.text = structureLevelVO.CurrentLevel.XpReward.ToFormattedPrice();
			typeTitleLabel.text = "RC_GENERAL_PANEL_102".ToLocalizedString();

			// The builder creates the rows through the factory; the loop parents each one without
			// keeping its world position and applies the Panel style.
			statItemList = statsBuilder.CreateBuildingStatsItem(structureLevelVO, buildingStatsItemfactory);

			for (var i = 0; i < statItemList.Count; i++)
			{
				BuildingStatsItem item = statItemList[i];
				item.transform.SetParent(statsContainer, false);
				item.SetStyle(BuildingStatsItem.StatItemStyle.Panel);
			}

			// For an UnlockBuilding perk the type text comes from the referenced building
			// template; every other perk uses the structure template's perk type text.
			if (structureLevelVO.StructureTemplate.PerkType == PerkType.UnlockBuilding)
			{
				BuildingTemplateVO building = gameDataModel.BuildingModel.Get(structureLevelVO.StructureTemplate.PerkValue);
				BuildingVO buildingLevel = building.Levels[structureLevelVO.CurrentLevel.Level];
				typeBuildingLabel.text = building.TypeDescription.ToLocalizedString();
			}
			else
			{
				typeBuildingLabel.text = structureLevelVO.StructureTemplate.PerkTypeDescription.ToLocalizedString();
			}

			// Paired with the removal in OnDeactivated so the panel closes on any mothership
			// change without stacking handlers.
			mothershipChangedSignal += Close;

			UpdatePromoteStatus();
		}

		public override void OnDeactivated()
    {
      setRoomCameraAnchorSignalTrigger.Fire(false, -1);
			base.OnDeactivated();
			mothershipChangedSignal -= Close;
			// Destroys each row, then clears the list so it holds no destroyed objects.
			for (var i = 0; i < statItemList.Count; i++)
			{
				Object.Destroy(statItemList[i].gameObject);
			}
			statItemList.Clear();
		}

    void OnDestroy()
    {
      if(renderSystem != null){
        renderSystem.ReleaseTexture();
        textureRenderSystem.ReleaseSystem(TextureRenderSystemID.Mothership);
      }
    }

		/// <summary>
		/// Handler for mothership changes; it hides the Panel popup.
		/// </summary>
		void Close()
		{
			hidePopupSignal.Fire(Popup.Panel);
		}

		/// <summary>
		/// The sprite starts at index 0 and switches to 1 on every blocked branch. Captions go in
		/// priority order: town hall too low, then not upgradable, then not at max, then maxed. Not
		/// upgradable shows the required categories, or key 026 when none are returned. The
		/// not-at-max caption shows Level + 1 and uses key 197 at level 0 and 089 after it. For
		/// example, an upgradable level 0 structure shows key 197 formatted with 1.
		/// </summary>
		void UpdatePromoteStatus()
		{
			var structureId = structureLevelVO.Level == 0 ? -1 : mothershipModel.GetStructure(structureLevelVO.TemplateId).Levels[structureLevelVO.Level].Id;
			var isUpgradable = mothershipModel.IsUpgradable(structureId, structureLevelVO.TemplateId);
			var isTownHallLevelTooLow = structureLevelVO.CurrentLevel.MinTownHallLevel > mothershipModel.GetTownHallLevel();
			var isMax = structureLevelVO.Level >= structureLevelVO.StructureTemplate.LevelMax;

			upgradeButton.SetActive(!isMax);
			upgradeTimeLabel.text = structureLevelVO.CurrentLevel.UpgradeTime.ToTimeString();
			priceUpgrade.SetPrice(structureLevelVO.CurrentLevel.Cost, false, true);
      upgradeButtonBackground.sprite = upgradeButtonSprites[0];
			if (isTownHallLevelTooLow)
			{
          upgradeButtonBackground.sprite = upgradeButtonSprites[1];
          upgradeButtonText.text = string.Format("RC_GENERAL_PANEL_111".ToLocalizedString(), structureLevelVO.CurrentLevel.MinTownHallLevel);
			}
			else if (!isUpgradable)
			{
        upgradeButtonBackground.sprite = upgradeButtonSprites[1];
			  // The returned array is passed as string.Format's argument array, so its elements
			  // fill {0}, {1} and so on in order.
			  object[] categoryRequired = mothershipModel.GetCategoryRequieredToUnlockStructure(structureLevelVO.Level + 1, structureLevelVO.TemplateId);
        if (categoryRequired == null)
        {
          upgradeButtonText.text = "RC_GENERAL_PANEL_026".ToLocalizedString();
        }
        else
        {
          upgradeButtonText.text = string.Format("RC_GENERAL_PANEL_112".ToLocalizedString(), categoryRequired);
        }
      }
      else if(!isMax)
      {
          // The interpolation only chooses which key to localize; Level + 1 then fills the format.
          upgradeButtonText.text = string.Format($"{(structureLevelVO.Level > 0 ?"RC_GENERAL_PANEL_089": "RC_GENERAL_PANEL_197")}".ToLocalizedString(), structureLevelVO.Level + 1);
      }
      else
      {
        upgradeButtonBackground.sprite = upgradeButtonSprites[1];
        upgradeButtonText.text = "RC_GENERAL_PANEL_026".ToLocalizedString();
      }
    }
  }
}
