/*
 * Shows the fullscreen result after a mothership structure levels up. Init(id) loads the
 * structure's level record and plays a sound. It fills the level labels, then builds one of two
 * layouts: a grid of new unlocks for unlock-structure and town-hall perks, or a row of animated
 * stat items for other perks. OnClick either finishes a running stat animation or moves on, to the
 * player level-up screen or to closing the popup. OnDeactivated finishes tweens and destroys the
 * spawned children so the next Init starts from an empty layout.
 */
using System.Collections.Generic;
using DG.Tweening;
using BriroTia;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class LevelUpStructureFullscreenContent : BasePopupContent {
    [Inject]
    private UISignal.HidePopupSignal hidePopupSignal;

    [Inject]
    private GameDataModel gameDataModel;

    [Inject]
    private MothershipModel mothershipModel;

    [Inject]
    private PlayerModel playerModel;

    [Inject]
    private ShowLevelUpPlayerFullScreenCommand showLevelUpPlayerFullScreenCommand;

    [Inject]
    private GlobalResourcesManager globalResources;

    [Inject]
    private BuildingStatsItem.Factory buildingStatsItemfactory;

    [Inject]
    private StatsBuilder statsBuilder;

    [Inject]
    private LevelUpUnlockGridItem.Factory levelUpUnlockGridItemFactory;

    [Inject] public ModelSignal.DisplayCollectXpSignal displayCollectXpSignal;

    [Inject]
    private ModelSignal.MothershipChangedSignal mothershipChangedSignal;

    [Inject]
    private TutorialSignal.OnStructureLevelUpClose onStructureLevelUpClose;

    [Inject]
    private GlobalResourcesManager globalResourcesManager;

    [Inject]
    private LevelUpPlayerUnlockGridItem.Factory levelUpPlayerUnlockGridItemFactory;

    [SerializeField]
    private RagnaUIText titleLabel;

    [SerializeField]
    private RagnaUIText levelLabel;

    [SerializeField]
    private RagnaUIText boxLevelLabel;

    [SerializeField]
    private RawImage icon;

    [SerializeField]
    private Transform statsContainer;

    [SerializeField]
    private Transform newUnlocksBox;

    [SerializeField]
    private Transform newUnlocksContainer;

    public override Popup Type {
        get {
            return Popup.Fullscreen;
        }
    }

    /// <summary>
    /// Set by Init and read again by OnClick, so Init must run before the first click.
    /// </summary>
    private MothershipStructureLevelVO structureLevelVO;

    /// <summary>
    /// Filled only by the stats branch of Init; OnDeactivated destroys its items and clears it.
    /// </summary>
    private IList<BuildingStatsItem> statItemList;

    private const float STAT_APPEAR_DELAY = 0.2F;
    private const float BOX_APPEAR_DELAY = 0.2F;

    /// <summary>
    /// The stat appearance sequence; OnClick checks whether it is playing so a tap can skip the
    /// animation.
    /// </summary>
    private Sequence tweenSequence;

    public override void OnActivated () {
        base.OnActivated ();
    }

    public void Init(int id)
    {
        structureLevelVO = mothershipModel.Get(id);
        audioManager.PauseMusic();
        // Sub-structures get a category sound: category 0 uses the tower sounds, category 2 the
        // trap sounds, and any other category plays nothing. Level 0 picks the unlock sound over
        // the upgrade sound.
        if (mothershipModel.IsASubStructure(structureLevelVO.TemplateId)) {
            switch (mothershipModel.GetCategoryId(structureLevelVO.TemplateId)) {
                case 0:
                    audioManager.PlaySound((structureLevelVO.Level == 0) ? AudioList.UnlockTower : AudioList.UpgradeTower);
                    break;
                case 2:
                    audioManager.PlaySound((structureLevelVO.Level == 0) ? AudioList.UnlockTrap : AudioList.UpgradeTrap);
                    break;
                default:
                    break;
            }
        } else {
            audioManager.PlaySound(AudioList.UpgradeStructure);
        }
        
        // The shown level is Level + 1, so a stored level of 2 appears as 3.
        levelLabel.text = string.Format("RC_GENERAL_UI_002".ToLocalizedString(),
            (structureLevelVO.Level + 1).ToString());
        boxLevelLabel.text = (structureLevelVO.Level + 1).ToString() + string.Empty;

        // Unlock-type perks list what the new level unlocks instead of showing stats.
        if(structureLevelVO.StructureTemplate.PerkType == PerkType.UnlockStructure || structureLevelVO.StructureTemplate.PerkType == PerkType.TownHall)
        {
            statsContainer.gameObject.SetActive(false);
            newUnlocksBox.gameObject.SetActive(true);

            Dictionary<MothershipStructureTemplateVO, int> newUnlockList;
            if(structureLevelVO.StructureTemplate.PerkType == PerkType.UnlockStructure)
            {
                // Indexes the template's Levels at Level + 1, the entry for the level being
                // reached.
                newUnlockList = mothershipModel.GetCategoryIdUnlockList(structureLevelVO.StructureTemplate.Levels[structureLevelVO.Level + 1]);
            }
            else
            {
                // town hall
                newUnlockList = mothershipModel.GetTownHallLevelUnlockList(structureLevelVO.Level + 1);
            }

            // Each entry pairs an unlocked template with a count; the count is shown as text.
            foreach(var newUnlock in newUnlockList)
            {
                var unlockListItem = levelUpUnlockGridItemFactory.Create();

                int iconId;
                BuildingTemplateVO newBuildingTemplate = null;
                if(structureLevelVO.StructureTemplate.PerkType == PerkType.UnlockStructure)
                {
                    // other structures
                    newBuildingTemplate = gameDataModel.BuildingModel.Get(newUnlock.Key.PerkValue);
                    iconId = newBuildingTemplate.IconId;
                }
                else
                {
                    // town hall
                    iconId = newUnlock.Key.IconId;
                }
                // An icon id of -1 means the item gets no texture.
                unlockListItem.Init(iconId == -1? null : globalResources.GetResourceById<Texture2D>(iconId), newUnlock.Value.ToString(), newUnlock.Value == 1);
                unlockListItem.transform.SetParent(newUnlocksContainer);

                // Only the UnlockStructure branch sets newBuildingTemplate, so town-hall unlocks
                // never add building notifications; a count of exactly 1 does add one.
                if(newBuildingTemplate != null && newUnlock.Value == 1)
                {
                    playerModel.AddNewBuildingNotification(newBuildingTemplate.Id);
                }
            }

            // The box starts at zero scale and grows to full size over BOX_APPEAR_DELAY seconds.
            // This sequence is not stored, so OnClick cannot skip it.
            newUnlocksBox.localScale = Vector3.zero;
            DOTween.Sequence().Append(newUnlocksBox.DOScale(Vector3.one, BOX_APPEAR_DELAY));
        }
        else
        {
            newUnlocksBox.gameObject.SetActive(false);
            statsContainer.gameObject.SetActive(true);

            statItemList = statsBuilder.CreateBuildingStatsItem(structureLevelVO, buildingStatsItemfactory);

            tweenSequence = DOTween.Sequence();

            // At level zero every stat pops in. Otherwise only stats whose next value differs are
            // shown; each scales in and then climbs, and unchanged stats are hidden. Appended
            // steps run one after another, so three changed stats take three 0.2-second pops plus
            // their climbs.
            bool isLevelZero = structureLevelVO.Level == 0;
            for (int i = 0; i < statItemList.Count; i++) {
                var statItem = statItemList[i];
                statItem.SetStyle(BuildingStatsItem.StatItemStyle.LevelUpScreen);

                Transform statTransform = statItem.transform;

                if (isLevelZero) {
                    // Passing false keeps the item's local layout values instead of preserving its
                    // world position.
                    statTransform.SetParent(statsContainer, false);
                    statTransform.localScale = Vector3.zero;
                    tweenSequence.Append(statTransform.DOScale(Vector3.one, STAT_APPEAR_DELAY));
                } else if (!statItem.IsSameNextValue()) {
                    statTransform.SetParent(statsContainer, false);
                    statTransform.localScale = Vector3.zero;
                    // Hides the next value first so ClimbStat can animate it into view.
                    statItem.HideNextValue();
                    tweenSequence.Append(statTransform.DOScale(Vector3.one, STAT_APPEAR_DELAY))
                        .Append(statItem.ClimbStat());
                } else {
                    statItem.gameObject.SetActive(false);
                }
            }
        }

        // The icon follows the perk: the unlocked building's icon, the shared troops icon, or the
        // structure's own icon.
        if(structureLevelVO.StructureTemplate.PerkType == PerkType.UnlockBuilding) {
            icon.texture = globalResources.GetResourceById<Texture2D>(gameDataModel.BuildingModel.Get(structureLevelVO.StructureTemplate.PerkValue).IconId);
        }
        else if(structureLevelVO.StructureTemplate.PerkType == PerkType.UpgradeTroops)
        {
            icon.texture = globalResources.GetResourceById<Texture2D>(gameDataModel.GameConfigs.TroopsIconId);
        }
        else {
            icon.texture = globalResources.GetResourceById<Texture2D>(structureLevelVO.StructureTemplate.IconId);
        }
        titleLabel.text = structureLevelVO.StructureTemplate.Name.ToLocalizedString();
    }
    
    public override void OnDeactivated () {
        base.OnDeactivated ();
        // Jumps every step to its end so no tween keeps running on items that are about to be
        // destroyed.
        tweenSequence.Complete();
        // Removes the unlock grid items created by Init.
        foreach(Transform child in newUnlocksContainer) {
            Destroy(child.gameObject);
        }
        if(statItemList != null) {
            for (int i = 0; i < statItemList.Count; i++) {
                Destroy (statItemList [i].gameObject);
            }
            statItemList.Clear ();
        }
    }

    public void OnClick ()
    {
        // A tap during the stat animation only completes it; the next tap acts.
        if (tweenSequence != null && tweenSequence.IsPlaying ()) {
            tweenSequence.Complete ();
        } else {
            // A pending player level-up comes first: this screen hands over to the player level-up
            // screen, the level-up is consumed, and music stays paused.
            if (playerModel.IsLevelUpPending) {
                mothershipChangedSignal.Fire ();
                showLevelUpPlayerFullScreenCommand.Fire ();
                playerModel.ConsumeLevelUp ();
            } else {
                onStructureLevelUpClose.Fire ();
                audioManager.UnpauseMusic ();
                hidePopupSignal.Fire (Popup.None);
                // XP collection is shown only for upgrades, not for the first unlock at level 0.
                if (structureLevelVO.Level > 0) {
                    displayCollectXpSignal.Fire ();
                }
            }
        }
    }
}
