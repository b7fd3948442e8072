/*
 * Shows the info panel for a mothership structure whose perk unlocks other structures or levels
 * the town hall. OnActivated reads the level data in structureLevelVO, which is inherited, to fill
 * the level, description, perk type and XP labels. It takes a room render texture for the
 * thumbnail, anchors the room camera on this template and subscribes Close to mothership changes.
 * It then sets the upgrade price and time, the button caption, the grid of unlocks for the next
 * level and the promote indicators. OnDeactivated reverses the camera anchor and the subscription
 * and destroys the grid items. OnDestroy releases the render texture if one was taken.
 */
using UnityEngine;
using Zenject;
using UnityEngine.UI;
using System.Collections.Generic;

namespace BriroTia
{
  public class MothershipCategoryStuctureInfoPanelContent : BaseMothershipStucturePanelContent
  {
    [Inject]
    GlobalResourcesManager globalResources;

    [Inject]
    GameDataModel gameDataModel;

    [Inject]
    ShowMothershipStuctureInfoPanelContentCommand showMothershipStuctureInfoPanelContentCommand;

    [Inject]
    ModelSignal.MothershipChangedSignal mothershipChangedSignal;

    [Inject]
    UISignal.HidePopupSignal hidePopupSignal;

    [Inject]
    LevelUpUnlockGridItem.Factory levelUpUnlockGridItemFactory;

    [Inject]
    TextureRenderSystem textureRenderSystem;

    [Inject]
    UISignal.SetRoomCameraAnchorSignal setRoomCameraAnchorSignalTrigger;

    [SerializeField]
    Sprite[] upgradeButtonSprites = null;

    [SerializeField]
    Image upgradeButtonBackground = null;

    public GameObject upgradeButton = null;

    public PriceComponent priceUpgrade;

    public RagnaUIText upgradeButtonText;

    public RagnaUIText descriptionLabel;

    public RagnaUIText levelLabel;

    public RagnaUIText typeLabel;

    public RagnaUIText xpGainLabel;

    public RagnaUIText xpUpgradeGiveLabel;

    [SerializeField]
    RagnaUIText typeTitleLabel = null;

    [SerializeField]
    Transform subStructuresHolder = null;

    [SerializeField]
    RagnaUIText upgradeTimeLabel = null;

    [SerializeField]
    RawImage thumbnail = null;
    /// <summary>
    /// Set in OnActivated; a non-null value tells OnDestroy that a texture is held and must be
    /// released.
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

    public override void OnActivated(){
      base.OnActivated();
      levelLabel.text = structureLevelVO.Level.ToString();
      // The level box is shown only once the structure is built; at level 0 it is hidden while the
      // label still holds "0".
      levelBox.SetActive(structureLevelVO.Level > 0);
      renderSystem = textureRenderSystem.GetRenderSystem(TextureRenderSystemID.MothershipRoom);
      thumbnail.texture = renderSystem.GetTexture(256);
      // true plus the template id anchors the room camera on this structure; OnDeactivated fires
      // false with -1 to undo it.
      setRoomCameraAnchorSignalTrigger.Fire(true, structureLevelVO.TemplateId);
      // The localized perk description is a format string whose {0} is filled with the first perk
      // value only, so PerkValues needs at least one entry.
      descriptionLabel.text = string.Format(structureLevelVO.CurrentLevel.PerkDescription.ToLocalizedString(), structureLevelVO.CurrentLevel.PerkValues[0]);
      typeTitleLabel.text = "RC_GENERAL_PANEL_102".ToLocalizedString();
      typeLabel.text = structureLevelVO.StructureTemplate.PerkTypeDescription.ToLocalizedString();
      xpUpgradeGiveLabel.text = "RC_GENERAL_PANEL_128".ToLocalizedString();
      xpGainLabel.text = structureLevelVO.CurrentLevel.XpReward.ToFormattedPrice();
      // Any mothership change closes the panel; OnDeactivated removes this handler, so repeated
      // activations do not stack duplicate Close calls.
      mothershipChangedSignal += Close;
      UpdatePromoteStatus();
      UpdateText();
      BuildView();
    }

    void OnDestroy(){
      if(renderSystem != null){
        renderSystem.ReleaseTexture();
        textureRenderSystem.ReleaseSystem(TextureRenderSystemID.Mothership);
      }
    }

    /// <summary>
    /// Runs only below LevelMax and fills the grid with what the next level unlocks; each
    /// dictionary entry maps a template to a count. For an UnlockStructure perk the list comes from
    /// the next level's entry, e.g. Level 2 reads Levels[3], so Levels must be indexed by level
    /// number up to LevelMax. Otherwise the town hall unlock list for Level + 1 is used.
    /// </summary>
    void BuildView()
    {
      if (structureLevelVO != null && structureLevelVO.Level < structureLevelVO.StructureTemplate.LevelMax)
      {
        Dictionary<MothershipStructureTemplateVO, int> categoriyIdUnlock;
        if(structureLevelVO.StructureTemplate.PerkType==PerkType.UnlockStructure)
        {
          categoriyIdUnlock = mothershipModel.GetCategoryIdUnlockList(structureLevelVO.StructureTemplate.Levels[structureLevelVO.Level + 1]);
        }
        else
        {
          categoriyIdUnlock = mothershipModel.GetTownHallLevelUnlockList(structureLevelVO.Level + 1);
        }
        
        foreach (KeyValuePair<MothershipStructureTemplateVO, int> item in categoriyIdUnlock)
        {
          LevelUpUnlockGridItem newGridItem = levelUpUnlockGridItemFactory.Create();

          // For UnlockStructure the icon belongs to the building that the template's PerkValue
          // refers to; otherwise the template's own icon is used.
          int id = structureLevelVO.StructureTemplate.PerkType == PerkType.UnlockStructure 
                ? gameDataModel.BuildingModel.Get(item.Key.PerkValue).IconId 
                : item.Key.IconId;

          // An icon id of -1 means no icon and passes a null texture; the last argument is true
          // only when the count is exactly 1.
          newGridItem.Init(
              id == -1 ? null : globalResources.GetResourceById<Texture2D>(id),
              item.Value.ToString(),
              item.Value == 1
              );
          // Passing false keeps the item's local layout under the holder instead of its world
          // position.
          newGridItem.transform.SetParent(subStructuresHolder, false);
        }
        // Hides the section around the holder when nothing was added, for example when the unlock
        // list is empty.
        subStructuresHolder.parent.gameObject.SetActive(subStructuresHolder.childCount > 0);

        // At level 0 nothing is built yet, so -1 stands in for the level id; otherwise the id at
        // Levels[Level] is used, e.g. Level 3 uses Levels[3].Id.
        var structureId = structureLevelVO.Level == 0 ? -1 : mothershipModel.GetStructure(structureLevelVO.TemplateId).Levels[structureLevelVO.Level].Id;
        var isUpgradable = mothershipModel.IsUpgradable(structureId, structureLevelVO.TemplateId);
        if (isUpgradable) 
        {
          promoteSliderFill.gameObject.SetActive(true);
          promoteIcon.gameObject.SetActive(true);
          // Level 0 and built structures get different localized captions.
          promoteLabel.text = structureLevelVO.Level == 0
              ? "RC_GENERAL_PANEL_199".ToLocalizedString() 
              : "RC_GENERAL_PANEL_191".ToLocalizedString();
          // Index 1 of both sprite arrays is the upgradable look, so each array needs at least two
          // sprites.
          promoteSliderFill.sprite = promoteSliderSprites[1];
          promoteIcon.sprite = promoteIconSprites[1];
          // The Shine flag is set only when the animator's object is active; in this branch it is
          // always set to true.
          if(upgradableAnimator.gameObject.activeSelf){
             upgradableAnimator.SetBool("Shine", isUpgradable);
          }
        }
        else
        {
          promoteSliderFill.gameObject.SetActive(false);
          promoteIcon.gameObject.SetActive(false);
        }
      }
    }

    /// <summary>
    /// Forwards the clicked level data to the command that shows its structure info content.
    /// </summary>
    void OnClick(MothershipStructureLevelVO vo)
    {
      showMothershipStuctureInfoPanelContentCommand.Fire(vo);
    }

    /// <summary>
    /// Handler for mothership changes; it hides whatever popup occupies the Panel slot.
    /// </summary>
    void Close()
    {
      hidePopupSignal.Fire(Popup.Panel);
    }

    public override void OnDeactivated()
    {
      // Releases the camera anchor before the base deactivation runs.
      setRoomCameraAnchorSignalTrigger.Fire(false, -1);
      base.OnDeactivated();
      mothershipChangedSignal -= Close;
      // Destroys every grid item so the next activation builds the grid from empty.
      foreach (Transform child in subStructuresHolder)
      {
        Object.Destroy(child.gameObject);
      }
    }


    /// <summary>
    /// The button is hidden at or above LevelMax. Price and upgrade time are still taken from
    /// CurrentLevel in every case.
    /// </summary>
    void UpdatePromoteStatus()
    {
      var isMax = structureLevelVO.Level >= structureLevelVO.StructureTemplate.LevelMax;
      upgradeButton.SetActive(!isMax);
      priceUpgrade.SetPrice(structureLevelVO.CurrentLevel.Cost);
      upgradeTimeLabel.text = structureLevelVO.CurrentLevel.UpgradeTime.ToTimeString();
    }

    /// <summary>
    /// Chooses the button sprite and caption in priority order: a town hall requirement that is not
    /// met, then a town hall perk whose first value exceeds the player's level, then the next-level
    /// caption, and otherwise key 026. Sprite 0 is used only for the next-level case. For example,
    /// MinTownHallLevel 4 with a town hall at 3 takes the first branch and formats 4 into the text.
    /// </summary>
    void UpdateText(){
      // True only for a TownHall perk whose first perk value is above the player's current level;
      // playerModel is inherited.
      var _isTownHallStructure = structureLevelVO.StructureTemplate.PerkType == PerkType.TownHall
          && structureLevelVO.CurrentLevel.PerkValues[0] > playerModel.Level.Value;

      if (structureLevelVO.CurrentLevel.MinTownHallLevel > mothershipModel.GetTownHallLevel())
      {
        upgradeButtonBackground.sprite = upgradeButtonSprites[1];
        upgradeButtonText.text = string.Format("RC_GENERAL_PANEL_111".ToLocalizedString(), structureLevelVO.CurrentLevel.MinTownHallLevel);
      }
      else if (_isTownHallStructure)
      {
        upgradeButtonBackground.sprite = upgradeButtonSprites[1];
        upgradeButtonText.text = string.Format("RC_GENERAL_PANEL_277".ToLocalizedString(), structureLevelVO.CurrentLevel.PerkValues[0]);

      }
      else if (structureLevelVO.StructureTemplate.Levels.Count >= structureLevelVO.Level + 1)
      {
        upgradeButtonBackground.sprite = upgradeButtonSprites[0];
        upgradeButtonText.text = string.Format("RC_GENERAL_PANEL_089".ToLocalizedString(), structureLevelVO.Level + 1);
      }
      else
      {
        upgradeButtonBackground.sprite = upgradeButtonSprites[1];
        upgradeButtonText.text = "RC_GENERAL_PANEL_026".ToLocalizedString();
      }
    }

  }
}
