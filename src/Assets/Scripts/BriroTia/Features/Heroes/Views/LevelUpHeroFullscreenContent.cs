/*
 * Plays the hero level-up screen. Init finds the hero by id, fills the labels and icons, builds
 * stat rows through StatsBuilder from a copy of the hero one level lower, then starts a DOTween
 * sequence. That sequence first counts the token field down to zero, then scales in and climbs
 * each changed stat row one after another. Update redraws the promote gauge every frame from the
 * token field, so the countdown is visible while it runs. OnClick either finishes the sequence,
 * moves on to a pending player level-up, or closes the popup and resumes the music.
 */
using BriroTia;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using System;
using System.Collections.Generic;
using UniRx;

public class LevelUpHeroFullscreenContent : BriroTia.BasePopupContent
{
    [Inject] private UISignal.HidePopupSignal hidePopupSignal;
    [Inject] private HeroModel heroModel;
    [Inject] private PlayerModel playerModel;
    [Inject] private ShowLevelUpPlayerFullScreenCommand showLevelUpPlayerFullScreenCommand;
    [Inject] private GlobalResourcesManager globalResourcesManager;
    [Inject] private BuildingStatsItem.Factory buildingStatsItemfactory;
    [Inject] private StatsBuilder statsBuilder;
    [Inject] public ModelSignal.HeroCardUpdateSignal heroCardUpdateSignal;
    [Inject] public ModelSignal.DisplayCollectXpSignal displayCollectXpSignal;
    [Inject] private ModelSignal.MothershipChangedSignal mothershipChangedSignal;

    private const float         GAUGE_DEPLETION_TIME = 1f;
    private const float         STAT_APPEAR_DELAY = 0.2f;
    [SerializeField] private RagnaUIText       titleLabel;
    [SerializeField] private RagnaUIText       levelLabel;
    [SerializeField] private RagnaUIText       heroBoxLevelLabel;
    [SerializeField] private RawImage           icon;
    [SerializeField] private Image              rarityBox;
    [SerializeField] private Sprite[]           rarityBoxes;
    [SerializeField] private Slider             promoteSlider;
    [SerializeField] private RagnaUIText       promoteLabel;
    [SerializeField] private Image              promoteSliderFill;
    [SerializeField] private Image              promoteIcon;
    [SerializeField] private Sprite[]           promoteSliderSprites;
    [SerializeField] private Sprite[]           promoteIconSprites;
    [SerializeField] private Transform          statsContainer;
    [SerializeField] private GameObject         statsGroup;
    [SerializeField] private RawImage          classIcon;
    
    public override Popup Type => Popup.Fullscreen;
    private Sequence levelUpTween;
    IList<BuildingStatsItem> statItemList = new List<BuildingStatsItem>();
    /// <summary>
    /// Lerp factor per second: at 60 fps one frame moves the slider about 5 × 0.0167 ≈ 8% of the
    /// remaining distance to zero.
    /// </summary>
    private const int sliderLerpSpeed = 5;
    private UserHeroVO hero;
    /// <summary>
    /// Tweened from the lower level's upgrade price down to zero, and read every frame by
    /// RefreshHeroInfos.
    /// </summary>
    private int token;
    private IDisposable disposableObserver;

    public override void OnActivated()
    {
        base.OnActivated();
    }
    
    public void Init(int heroId)
    {
        UserHeroVO hero = null;
        IList<UserHeroVO> listHeroes = this.heroModel.GetOrderedUserHeroes();
        foreach (UserHeroVO h in listHeroes)
        {
            if (h.Id == heroId)
            {
                hero = h;
            }
        }

        levelLabel.text = string.Format("RC_GENERAL_UI_002".ToLocalizedString(), hero.Level.ToString());
        heroBoxLevelLabel.text = "" + hero.Level;
        // Works on a copy one level below the current level with the same tokens, so the stat rows
        // are built from the level before the gain.
        this.hero = new UserHeroVO(hero.Id, hero.Level-1, hero.Tokens);
        this.hero.HeroVO = hero.HeroVO;
        classIcon.texture = globalResourcesManager.GetResourceById<Texture2D>(this.hero.HeroVO.ClassIconResourceId);
        statItemList = statsBuilder.CreateBuildingStatsItem(this.hero, buildingStatsItemfactory, globalResourcesManager, true);
        foreach (BuildingStatsItem item in statItemList)
        {
            item.SetStyle(BuildingStatsItem.StatItemStyle.LevelUpScreen);
            item.transform.SetParent(statsContainer, false);
            // Rows start at zero scale and stay invisible until the sequence grows them.
            item.transform.localScale = Vector3.zero;
        }

        icon.texture   = globalResourcesManager.GetResourceById<Texture2D>(this.hero.HeroVO.IconId);
        // Rarity values start at 1, so rarity 1 maps to the first sprite.
        rarityBox.sprite = rarityBoxes[(int)this.hero.HeroVO.Rarity - 1];
        titleLabel.text  = this.hero.HeroVO.Name.ToLocalizedString();
        
        audioManager.PauseMusic();

        // The price is read from the lower-level copy before PlayLevelAnimation replaces that
        // copy.
        token = this.hero.TokenUpgradePrice;
        promoteSlider.value = 1.0f;
        PlayLevelAnimation();
    }

    private void PlayLevelAnimation()
    {
        HeroVO hVO = this.hero.HeroVO;
        // Restores the real level with zero tokens, and RefreshHeroInfos then compares the
        // counting token against this copy's upgrade price.
        this.hero = new UserHeroVO(hero.Id, this.hero.Level+1, 0);
        this.hero.HeroVO = hVO;
        
        // True only when the hero's actual level is 0.
        bool isFirstUnlock = this.hero.Level == 0;

        // Create Tween
        this.levelUpTween = DOTween.Sequence();
        // Step 1 moves token from its start value to 0 over GAUGE_DEPLETION_TIME. The stat steps
        // are appended after it and run in order.
        this.levelUpTween.Append(DOTween.To(() => token, x => token = x, 0, GAUGE_DEPLETION_TIME));
        for (int i=0; i<statItemList.Count; ++i)
        {
            var item = statItemList[i];
            Transform itemTransform = item.transform;
            if (isFirstUnlock)
            {
                itemTransform.SetParent(statsContainer, false);
                itemTransform.localScale = Vector3.zero;
                this.levelUpTween.Append(itemTransform.DOScale(Vector3.one, STAT_APPEAR_DELAY));
            }
            else if (!item.IsSameNextValue())
            {
                // Only rows whose value changes at this level appear: each grows in over
                // STAT_APPEAR_DELAY and then plays its climb tween. Rows with equal values are
                // hidden.
                itemTransform.SetParent(statsContainer, false);
                itemTransform.localScale = Vector3.zero;

                item.HideNextValue();
                Tween climbTween = item.ClimbStat();
                this.levelUpTween.Append(itemTransform.DOScale(Vector3.one, STAT_APPEAR_DELAY))
                                 .Append(climbTween);
            }
            else
            {
                item.gameObject.SetActive(false);
            }
        }
    }
    
    private void RefreshHeroInfos()
    {
        // The sprites and icon pick index 2 at max level, 1 when the counted tokens reach the
        // price, and 0 otherwise. Max level takes priority over having enough tokens.
        bool isEnough = this.token >= this.hero.TokenUpgradePrice;
        bool isLevelMax = this.hero.Level >= this.hero.HeroVO.LevelMax;

        this.promoteSlider.value = Mathf.Lerp(this.promoteSlider.value, 0, sliderLerpSpeed * Time.deltaTime);
        this.promoteSliderFill.sprite = (isLevelMax) ? this.promoteSliderSprites[2]
                                        : (isEnough) ? this.promoteSliderSprites[1] 
                                        : this.promoteSliderSprites[0];
        this.promoteIcon.sprite = (isLevelMax) ? this.promoteIconSprites[2]
                                : (isEnough) ? this.promoteIconSprites[1]
                                : this.promoteIconSprites[0];
        // Shows, for example, 40/100 while counting, or a localized text at max level.
        this.promoteLabel.text = (isLevelMax) ? "RC_GENERAL_PANEL_026".ToLocalizedString() : $"{this.token.ToString()}/{this.hero.TokenUpgradePrice.ToString()}";
    }

    private void Update()
    {
        RefreshHeroInfos();
    }

    public override void OnDeactivated()
    {
        base.OnDeactivated();

        // Stat rows are rebuilt on every Init, so they are destroyed here to keep them from piling
        // up.
        for (int i = 0; i < statItemList.Count; ++i)
        {
            GameObject.Destroy(statItemList[i].gameObject);
        }
        statItemList.Clear();

        if (disposableObserver != null)
        {
            disposableObserver.Dispose();
        }

        heroCardUpdateSignal.Fire();
    }

    public void OnClick()
    {
        // A click during the sequence only skips it to the end; another click is needed to leave.
        if (this.levelUpTween != null && this.levelUpTween.IsPlaying())
        {
            this.levelUpTween.Complete();
        }
        else if (playerModel.IsLevelUpPending)
        {
            // The player level-up is queued behind the hero one. ConsumeLevelUp runs after the
            // command is fired, so the pending flag is cleared once the screen is requested.
            mothershipChangedSignal.Fire();
            showLevelUpPlayerFullScreenCommand.Fire();
            playerModel.ConsumeLevelUp();
        }
        else
        {
            audioManager.UnpauseMusic();
            hidePopupSignal.Fire(Popup.None);
            displayCollectXpSignal.Fire();
        }
    }
}
