/*
 * Shows the player level-up reward screen. Init pauses the music, shows the new level and the
 * LevelUpReward price, and displays one grid item for the TownHall structure level matching the
 * player level, if there is one. A click either loads the Game scene while a battle is active, or
 * closes the popup and plays the premium collect effect. On deactivation outside the tutorial, a
 * rate-app prompt may be shown.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Zenject;
using BriroTia;

public class LevelUpPlayerFullscreenContent : BriroTia.BasePopupContent
{
    private const float BOX_APPEAR_DELAY    = 0.2f;

    [Inject] private LevelUpUnlockGridItem.Factory  levelUpUnlockGridItemFactory;
    [Inject] private GlobalResourcesManager         globalResourcesManager;
    [Inject] private TutorialSignal.PlayerLevelUpClose tutorialPlayerLevelUpClose;
    [Inject] private UISignal.HidePopupSignal hidePopupSignal;
    [Inject] private TutorialManager            tutorialManager;
    [Inject] private LoadSceneCommand           loadSceneCommand;
    [Inject] private ServerModel                serverModel;
    [Inject] private ShowRateAppCommand         showRateAppCommand;
    [Inject] private PlayerModel                playerModel;
    [Inject] private BattleModel                battleModel;
    [Inject] private MothershipModel            mothershipModel;
    [Inject] public ModelSignal.DisplayCollectedResourcesSignal displayCollectedResourcesSignal;

    [SerializeField] private RagnaUIText level;
    [SerializeField] private Transform          structureContainer;
    [SerializeField] private RagnaUIText       levelLabel;
    [SerializeField] private PriceComponent     priceComponent;
    [SerializeField] private Button             claimButton;
    private Sequence                            sequence;

    public override Popup Type => Popup.Fullscreen;

    private LevelUpUnlockGridItem levelUpUnlockGridItem;

    [Inject]
    private void InitByInject()
    {
        // One grid item is created at injection time and reused by every Init. It stays hidden
        // until a matching TownHall level is found.
        levelUpUnlockGridItem = levelUpUnlockGridItemFactory.Create();
    }

    public void Init()
    {
        audioManager.PauseMusic();

        this.levelLabel.text = this.playerModel.Level.Value.ToString();
        this.priceComponent.SetPrice(playerModel.LevelUpReward, true, false, false);

        levelUpUnlockGridItem.gameObject.SetActive(false);

        foreach (var mothershipStructure in this.mothershipModel.GetStructures())
        {
            if (mothershipStructure.PerkType == PerkType.TownHall)
            {
                MothershipStructureVO mothershipStructureDetailed = null;
                if (mothershipStructure.Levels.TryGetValue(playerModel.Level.Value, out mothershipStructureDetailed))
                {
                    levelUpUnlockGridItem.gameObject.SetActive(true);

                    // An IconId of -1 means no icon, so null is passed instead of a texture
                    // lookup. The last argument is true when that structure level is 1.
                    levelUpUnlockGridItem.Init(mothershipStructure.IconId == -1 ? null : this.globalResourcesManager.GetResourceById<Texture2D>(mothershipStructure.IconId),
                        mothershipStructureDetailed.Level.ToString(), mothershipStructureDetailed.Level == 1);
                    this.level.text = string.Format("RC_GENERAL_UI_002".ToLocalizedString(), this.playerModel.Level);
                    levelUpUnlockGridItem.transform.SetParent(this.structureContainer);
                    // Only the first TownHall with an entry for the player's level is shown.
                    break;
                }
            }
        }
    }

    private void Clear()
    {
        audioManager.UnpauseMusic();
        this.tutorialPlayerLevelUpClose.Fire();
        hidePopupSignal.Fire(Popup.None);
        // The premium collect effect starts at the screen centre, for example (540, 960) on a
        // 1080×1920 screen; integer division drops any half pixel.
        this.displayCollectedResourcesSignal.Fire(ResourceType.Premium, new Vector3(Screen.width / 2, Screen.height / 2));
    }

    public void OnClicked()
    {
        if (sequence != null && sequence.IsPlaying())
        {
            sequence.Complete();
            sequence = null;
        }
        else if (this.battleModel.IsActive)
        {
            // During a battle the close steps in Clear are not run; the Game scene is loaded
            // instead.
            this.loadSceneCommand.Fire("Game");
        }
        else
        {
            Clear();
        }
    }

    public override void OnDeactivated()
    {
        base.OnDeactivated();

        if (!this.tutorialManager.IsTutorialInProgress())
        {
            // Both preference keys default to 0, so with no stored values the prompt shows
            // whenever the server UTC time is 0 or more.
            int rateAppStatut = PlayerPrefs.GetInt("RATE_APP_STATUS", 0);
            if (rateAppStatut == 0)
            {
                int nextRateAppTime = PlayerPrefs.GetInt("NEXT_RATE_APP_TIME", 0);
                if (nextRateAppTime <= this.serverModel.UTCTime.Value)
                {
                    this.showRateAppCommand.Fire();
                }
            }
        }
    }
}
