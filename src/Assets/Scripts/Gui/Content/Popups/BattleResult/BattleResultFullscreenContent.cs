/*
 * Drives the fullscreen screen shown after a battle. Init reads the result value object and
 * switches containers, buttons, labels and icons on or off according to victory, battle type and
 * battle mode. SetInitialTween then hides every animated piece with zero alpha or zero scale, and
 * PlayResultTween builds one DOTween sequence that reveals them in order. PlayResultTween picks
 * which reward panels to animate by checking which ones Init activated, so Init's activation step
 * must run first. The three click handlers finish and kill that shared sequence before firing a
 * scene-loading command.
 */
using DG.Tweening;
using BriroTia;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class BattleResultFullscreenContent : BasePopupContent
{
    #region injects

    [Inject] private LoadSceneCommand loadSceneCommand;
    [Inject] private LoadBattleSceneCommand loadBattleSceneCommand;
    [Inject] private PlayerModel playerModel;
    [Inject] private HeroModel heroModel;
    [Inject] private GlobalResourcesManager globalResources;
    #endregion

    // main
    [Header("Result")]
    [Space(2)]
    [SerializeField] private GameObject victory;
    [SerializeField] private GameObject defeat;
    [SerializeField] private Image resultBackground;
    [SerializeField] private Image background;
    [SerializeField] private Image backgroundOverlay;
    [SerializeField] private RectTransform tipContainer;
    [SerializeField] private CanvasGroup victoryLabelAlpha;
    [SerializeField] private CanvasGroup defeatLabelAlpha;
    [SerializeField] private CanvasGroup victoryGroup;
    [SerializeField] private CanvasGroup defeatGroup;
    [SerializeField] private RectTransform leftStarTextContainer;
    [SerializeField] private RectTransform centerStarTextContainer;
    [SerializeField] private RectTransform rightStarTextContainer;
    [SerializeField] private RagnaUIText leftStarText;
    [SerializeField] private RagnaUIText centerStarText;
    [SerializeField] private RagnaUIText rightStarText;

    // stars and trophies
    [Header("Stars and trophies")]
    [Space(2)]
    [SerializeField] private RectTransform starsAndTrophiesContainerRectTransform;
    [SerializeField] private RectTransform tropiesRectTransform;
    [SerializeField] private RagnaUIText trophiesResultLabel;
    [SerializeField] private RectTransform[] fullStars;
    [SerializeField] private RectTransform[] emptyStars;
    [SerializeField] private ParticleSystem[] starSparkleParticlesPVP;
    [SerializeField] private ParticleSystem[] starLoopingParticlesPVP;
    [SerializeField] private ParticleSystem[] starSparkleParticlesPVE;
    [SerializeField] private ParticleSystem[] starLoopingParticlesPVE;
    [SerializeField] private Sprite[] starTypes;

    // rewards
    [Header("Rewards")]
    [Space(2)]
    [SerializeField] private GameObject rewardContiner;
    [SerializeField] private RectTransform tokenRewardRectTransform;
    [SerializeField] private RectTransform currencyRewardRectTransform;
    [SerializeField] private RectTransform crateRewardsRectTransform;
    [SerializeField] private RectTransform nocrateRewardsRectTransform;
    [SerializeField] private RectTransform okButtonRectTransform;
    [SerializeField] private RectTransform leaveButtonRectTransform;
    [SerializeField] private RectTransform retryButtonRectTransform;
    [SerializeField] private RagnaUIText crateDescriptionLabel;
    [SerializeField] private GameObject hcGroup;
    [SerializeField] private RagnaUIText hardCurrencyLabel;
    [SerializeField] private RagnaUIText soft1Label;
    [SerializeField] private RagnaUIText soft2Label;

    [SerializeField] private RagnaUIText crateLabel;
    [SerializeField] private RagnaUIText tipLabel;
    [SerializeField] private RawImage crateIcon;
    [SerializeField] private RawImage heroIcon;
    [SerializeField] private RagnaUIText tokenLabel;
    [SerializeField] private Image rarityBox;
    [SerializeField] private Sprite[] rarityBoxes;
    [SerializeField] private GameObject vipIcon;

    #region tweens

    [Space(10)]
    [Header("Tweens")]
    [SerializeField] private Vector3 resultStartingPosition;
    [SerializeField] private Vector3 resultEndingPosition;

    #endregion

    // button
    [Header("Button")]
    [SerializeField] private RagnaUIText button;

    [Inject] private GameManager gameManager;
    /// <summary>
    /// Kept after Init because SetInitialTween and PlayResultTween read isVictory from it instead
    /// of taking it as a parameter.
    /// </summary>
    private BattleResultPopupInfoVO battleResultPopupInfoVO;
    private int starsWon;
    private int trophiesWon;
    /// <summary>
    /// One entry per star slot, holding either the full or the empty star for that slot.
    /// SetInitialTween fills it and PlayResultTween scales each entry in turn.
    /// </summary>
    private RectTransform[] starsToDisplay;

    private BattleType battleType;
    private BattleMode battleMode;

    private IList<CrateOpeningVO> crates;
    private IList<RewardVO> rewards;

    /// <summary>
    /// Cached in Init from the victory and defeat objects so SetInitialTween can reset their
    /// positions and the sequence can move them.
    /// </summary>
    private RectTransform victoryLabelToMove;
    private RectTransform defeatLabelToMove;

    /// <summary>
    /// The handlers complete and then kill this one sequence, so every animation step appended to
    /// it ends together.
    /// </summary>
    private Sequence tweenSequence;

    /// <summary>
    /// Particle sets actually played for each star. Awake fills them with the PVP sets, and
    /// SetInitialTween swaps in the PVE entry for each won star when the battle calls for it.
    /// </summary>
    private ParticleSystem[] starSparkleParticles;
    private ParticleSystem[] starLoopingParticles;

    public override Popup Type => Popup.Fullscreen;

    public override void OnActivated()
    {
        base.OnActivated();
    }

    private void Awake()
    {
        // The mismatch is only logged and execution continues. Later loops index fullStars with
        // emptyStars' length, so the two arrays must be the same size.
        if (emptyStars.Length != fullStars.Length)
        {
            Debug.LogError("Not enough stars referenced to be displayed");
        }

        starsToDisplay = new RectTransform[emptyStars.Length];
        for (int i = 0; i < starsToDisplay.Length; i++)
        {
            starsToDisplay[i] = null;
        }

        // A fixed size of three matches the three star slots that PlayResultTween animates. The
        // copy loop below therefore needs at least three PVP particles in each array.
        starSparkleParticles = new ParticleSystem[3];
        starLoopingParticles = new ParticleSystem[3];

        for (int i = 0; i < starSparkleParticles.Length; i++)
        {
            starSparkleParticles[i] = starSparkleParticlesPVP[i]; // by default
            starLoopingParticles[i] = starLoopingParticlesPVP[i];
        }
    }

    public void Init(BattleResultPopupInfoVO vo, BattleType battleType)
    {
        crates = vo.crates;
        rewards = vo.rewards;
        battleResultPopupInfoVO = vo;
        this.battleType = battleType;
        battleMode = vo.BattleMode;
        starsWon = vo.nbStars;
        trophiesWon = vo.trophies;

        // disable all sub-containers
        tokenRewardRectTransform.gameObject.SetActive(false);
        currencyRewardRectTransform.gameObject.SetActive(false);
        crateRewardsRectTransform.gameObject.SetActive(false);
        nocrateRewardsRectTransform.gameObject.SetActive(false);
        leftStarTextContainer.gameObject.SetActive(false);
        centerStarTextContainer.gameObject.SetActive(false);
        rightStarTextContainer.gameObject.SetActive(false);

        victoryLabelToMove = victory.GetComponent<RectTransform>();
        defeatLabelToMove = defeat.GetComponent<RectTransform>();

        // The VIP icon shows only in PVP battles for a VIP player, and never in PVE, FTUE or Test
        // battles.
        UpdateVIPIcon(battleType == BattleType.PVP && playerModel.IsVIP());

        // Trophies are hidden for PVE and FTUE and for any Operation-mode battle, so a PVP
        // Operation battle hides them too.
        if (battleType == BattleType.PVE ||
            battleType == BattleType.FTUE ||
            vo.BattleMode == BattleMode.Operation)
        {
            tropiesRectTransform.gameObject.SetActive(false);
        }

        for (int i = 0; i < fullStars.Length; i++)
        {
            // Operation mode is checked first. For example, a PVE Operation battle uses sprite
            // index 2, a plain PVE or FTUE battle uses 1, and any other battle uses 0.
            fullStars[i].GetComponent<Image>().sprite = starTypes[vo.BattleMode == BattleMode.Operation ? 2 : battleType == BattleType.PVE || battleType == BattleType.FTUE ? 1 : 0];
        }

        if (vo.isVictory)
        {
            okButtonRectTransform.gameObject.SetActive(true);
            leaveButtonRectTransform.gameObject.SetActive(false);
            retryButtonRectTransform.gameObject.SetActive(false);

            tipContainer.gameObject.SetActive(false);
            button.text = "RC_GENERAL_BUTTON_038".ToLocalizedString();
            // Only PVP, PVE and FTUE reach the currency panel, so a Test victory shows no currency
            // rewards.
            switch (battleType)
            {
                case BattleType.PVP:
                case BattleType.PVE:
                case BattleType.FTUE:
                    currencyRewardRectTransform.gameObject.SetActive(true);
                    int soft1 = battleResultPopupInfoVO.loot.Get(ResourceType.Soft1);
                    int soft2 = battleResultPopupInfoVO.loot.Get(ResourceType.Soft2);
                    soft1Label.text = soft1.ToSignedString();
                    soft2Label.text = soft2.ToSignedString();
                    // The premium row is shown only in Operation mode, even though its label is
                    // filled in every time.
                    hcGroup.SetActive(vo.BattleMode == BattleMode.Operation);
                    hardCurrencyLabel.text = battleResultPopupInfoVO.loot.Get(ResourceType.Premium).ToSignedString();
                    break;
            }

            if (vo.RewardHeroId > 0)
            {
                // Starting at zero scale lets the sequence pop the token panel in later.
                // PlayResultTween adds this step only because the object is active.
                tokenRewardRectTransform.localScale = Vector3.zero;
                tokenRewardRectTransform.gameObject.SetActive(true);
                var hero = heroModel.Get(vo.RewardHeroId);
                heroIcon.texture = globalResources.GetResourceById<Texture2D>(hero.IconId);
                tokenLabel.text = "x" + vo.RewardTokenAmount;
                // The hero's rarity enum value is used directly as an index into rarityBoxes, so
                // that array must have an entry for each rarity value.
                rarityBox.sprite = rarityBoxes[(int)hero.Rarity];
            }

            // Test battles skip both the crate panel and the no-crate panel.
            if (battleType != BattleType.Test)
            {
                if (rewards != null && rewards.Count > 0)
                {
                    crateRewardsRectTransform.gameObject.SetActive(true);
                    // Only the first reward is described and shown, however many the list holds.
                    crateDescriptionLabel.text = rewards[0].RewardData.Name.ToLocalizedString();
                    crateIcon.texture = globalResources.GetResourceById<Texture2D>(rewards[0].RewardData.IconId);
                }
                else
                {
                    if (battleResultPopupInfoVO.IsMaxRewards)
                    {
                        nocrateRewardsRectTransform.gameObject.SetActive(true);
                    }
                }
            }

            victory.SetActive(true);
            defeat.SetActive(false);
        }
        else
        {
            // On defeat, PVE and Test show retry and leave but no OK, while PVP and FTUE show OK
            // only. In an Operation-mode PVP defeat all three buttons are active.
            okButtonRectTransform.gameObject.SetActive(battleType == BattleType.PVP || battleType == BattleType.FTUE);
            leaveButtonRectTransform.gameObject.SetActive(battleType == BattleType.PVE || battleType == BattleType.Test || vo.BattleMode == BattleMode.Operation);
            retryButtonRectTransform.gameObject.SetActive(battleType == BattleType.PVE || battleType == BattleType.Test || vo.BattleMode == BattleMode.Operation);

            tipContainer.gameObject.SetActive(true);
            rewardContiner.SetActive(false);
            // The integer overload of Random.Range excludes its upper bound, so the chosen index
            // always falls inside DefeatTips.
            tipLabel.text = LocalizationArrays.DefeatTips[Random.Range(0, LocalizationArrays.DefeatTips.Length)].ToLocalizedString();
            button.text = "RC_GENERAL_BUTTON_016".ToLocalizedString();

            victory.SetActive(false);
            defeat.SetActive(true);
        }

        // Star counts outside 1 to 3 leave every star text container hidden.
        if (starsWon > 0)
        {
            switch (starsWon)
            {
                case 1:
                    {
                        leftStarTextContainer.gameObject.SetActive(true);
                        leftStarTextContainer.localScale = Vector3.zero;
                        // The last earned star takes the 343 text on a victory. For example, 2
                        // stars on a victory give left 341 and center 343, while 2 stars on a
                        // defeat give left 341 and center 342.
                        leftStarText.text = vo.isVictory ? "RC_GENERAL_PANEL_343".ToLocalizedString() : "RC_GENERAL_PANEL_341".ToLocalizedString();
                        break;
                    }
                case 2:
                    {
                        leftStarTextContainer.gameObject.SetActive(true);
                        centerStarTextContainer.gameObject.SetActive(true);

                        leftStarTextContainer.localScale = Vector3.zero;
                        centerStarTextContainer.localScale = Vector3.zero;
                        leftStarText.text = "RC_GENERAL_PANEL_341".ToLocalizedString();
                        centerStarText.text = vo.isVictory ? "RC_GENERAL_PANEL_343".ToLocalizedString() : "RC_GENERAL_PANEL_342".ToLocalizedString();
                        break;
                    }
                case 3:
                    {
                        leftStarTextContainer.gameObject.SetActive(true);
                        centerStarTextContainer.gameObject.SetActive(true);
                        rightStarTextContainer.gameObject.SetActive(true);

                        leftStarTextContainer.localScale = Vector3.zero;
                        centerStarTextContainer.localScale = Vector3.zero;
                        rightStarTextContainer.localScale = Vector3.zero;
                        leftStarText.text = "RC_GENERAL_PANEL_341".ToLocalizedString();
                        centerStarText.text = "RC_GENERAL_PANEL_342".ToLocalizedString();
                        rightStarText.text = "RC_GENERAL_PANEL_343".ToLocalizedString();
                        break;
                    }
            }
        }

        SetInitialTween();
        PlayResultTween(vo.isVictory);
    }

    /// <summary>
    /// Sets every element that the sequence animates to its starting state. It must run after Init
    /// has set starsWon, battleType and the active containers, and before PlayResultTween builds
    /// the sequence.
    /// </summary>
    private void SetInitialTween()
    {
        background.color = new Color(background.color.r, background.color.g, background.color.b, 0);
        backgroundOverlay.color = new Color(backgroundOverlay.color.r, backgroundOverlay.color.g, backgroundOverlay.color.b, 0);
        resultBackground.color = new Color(resultBackground.color.r, resultBackground.color.g, resultBackground.color.b, 0);
        victoryGroup.alpha = 0;
        defeatGroup.alpha = 0;
        victoryLabelAlpha.alpha = 0;
        defeatLabelAlpha.alpha = 0;
        victoryLabelToMove.anchoredPosition3D = resultStartingPosition;
        defeatLabelToMove.anchoredPosition3D = resultStartingPosition;
        starsAndTrophiesContainerRectTransform.localScale = Vector3.zero;
        // Slots below starsWon get a full star and the rest get an empty star. For example,
        // starsWon = 1 gives full, empty, empty, and starsWon = 0 gives three empty stars.
        var starsToDisplayLength = emptyStars.Length;

        for (int i = 0; i < starsToDisplayLength; i++)
        {
            if (i < starsWon)
            {
                fullStars[i].gameObject.SetActive(true);
                emptyStars[i].gameObject.SetActive(false);
                fullStars[i].localScale = Vector3.zero;
                starsToDisplay[i] = fullStars[i];

                // change the '? or !' particles depending on PVE / PVP
                if ((battleType == BattleType.PVE && battleMode != BattleMode.Operation) || battleType == BattleType.FTUE)
                {
                    // A PVE Operation battle fails this test and keeps the PVP particles, while a
                    // plain PVE battle or an FTUE battle switches to the PVE particles.
                    starSparkleParticles[i] = starSparkleParticlesPVE[i];
                    starLoopingParticles[i] = starLoopingParticlesPVE[i];
                }
            }
            else
            {
                emptyStars[i].gameObject.SetActive(true);
                fullStars[i].gameObject.SetActive(false);
                emptyStars[i].localScale = Vector3.zero;
                starsToDisplay[i] = emptyStars[i];
            }
        }

        trophiesResultLabel.text = trophiesWon.ToSignedString();

        if (battleResultPopupInfoVO.isVictory)
        {
            switch (battleType)
            {
                case BattleType.PVP:
                case BattleType.PVE:
                case BattleType.FTUE:
                    // Mirrors the switch in Init, so that only the currency panel Init activated
                    // starts at zero scale.
                    currencyRewardRectTransform.localScale = Vector3.zero;
                    break;
            }
        }

        // reward
        if (rewards != null && rewards.Count > 0)
        {
            crateRewardsRectTransform.localScale = Vector3.zero;
        }
        else if (playerModel.RewardsInbox.Count >= 4 && battleType != BattleType.Test)
        {
            // This condition uses the inbox count rather than the IsMaxRewards flag that Init
            // checks, so the no-crate panel's start scale depends on a separate test.
            nocrateRewardsRectTransform.localScale = Vector3.zero;
        }

        tipContainer.localScale = Vector3.zero;
        tropiesRectTransform.localScale = Vector3.zero;
        okButtonRectTransform.localScale = Vector3.zero;
        leaveButtonRectTransform.localScale = Vector3.zero;
        retryButtonRectTransform.localScale = Vector3.zero;
    }

    private void UpdateVIPIcon(bool isActive)
    {
        vipIcon.SetActive(isActive);
    }

    /// <summary>
    /// Steps play back to back. On a victory the group and label fade in over 1.5 s, then the group
    /// fades out while the backgrounds fade in over the next 1.5 s, and the stars follow at 3.5 s.
    /// </summary>
    private void PlayResultTween(bool isVictory)
    {
        // carefull with separate tweens, killing one kills them all

        tweenSequence = DOTween.Sequence();

        // centerpiece is dropped
        if (isVictory)
        {
            // Each Join starts with the step appended just before it, so the label move begins at
            // 1.5 s and, lasting 1 s, ends 0.5 s before the background fades finish.
            tweenSequence
                .Append(victoryGroup.DOFade(1, 1.5f))
                .Join(victoryLabelAlpha.DOFade(1, 1.5f))
                .Append(victoryGroup.DOFade(0, 1.5f))
                .Join(background.DOFade(1, 1.5f))
                .Join(backgroundOverlay.DOFade(0.5f, 1.5f))
                .Join(resultBackground.DOFade(1, 1.5f))
                .Join(victoryLabelToMove.DOLocalMove(resultEndingPosition, 1f));
        }
        else
        {
            tweenSequence
                .Append(defeatGroup.DOFade(1, 1.5f))
                .Join(defeatLabelAlpha.DOFade(1, 1.5f))
                .Append(defeatGroup.DOFade(0, 1.5f))
                .Join(background.DOFade(1, 1.5f))
                .Join(backgroundOverlay.DOFade(0.5f, 1.5f))
                .Join(resultBackground.DOFade(1, 1.5f))
                .Join(defeatLabelToMove.DOLocalMove(resultEndingPosition, 1f));
        }

        // trophy group and stars opens up, stars animate on hit
        tweenSequence.Append(starsAndTrophiesContainerRectTransform.DOScale(1, 0.5f));

        // Every slot scales in whether or not its star was won. The sound and particles play only
        // when the slot holds the full star. Stopping the sparkle before playing it restarts it
        // from the beginning.
        tweenSequence.Append(starsToDisplay[0].DOScale(1, 0.2f).OnStart(() =>
        {
            if (fullStars[0] == starsToDisplay[0])
            {
                audioManager.PlaySound(AudioList.FirstStarAppears);

                starSparkleParticles[0].Stop();
                starSparkleParticles[0].Play();
                starLoopingParticles[0].Play();
            }
        }));

        // This matches Init's switch, so a star's text container pops in only when Init activated
        // it, right after its star.
        if (starsWon > 0)
        {
            tweenSequence.Append(leftStarTextContainer.DOScale(1, 0.2f));
        }

        tweenSequence.Append(starsToDisplay[1].DOScale(1, 0.2f).OnStart(() =>
        {
            if (fullStars[1] == starsToDisplay[1])
            {
                audioManager.PlaySound(AudioList.SecondStarAppears);

                starSparkleParticles[1].Stop();
                starSparkleParticles[1].Play();
                starLoopingParticles[1].Play();
            }
        }));

        if (starsWon > 1)
        {
            tweenSequence.Append(centerStarTextContainer.DOScale(1, 0.2f));
        }

        tweenSequence.Append(starsToDisplay[2].DOScale(1, 0.2f).OnStart(() =>
        {
            if (fullStars[2] == starsToDisplay[2])
            {
                audioManager.PlaySound(AudioList.ThirdStarAppears);

                starSparkleParticles[2].Stop();
                starSparkleParticles[2].Play();
                starLoopingParticles[2].Play();
            }
        }));

        if (starsWon > 2)
        {
            tweenSequence.Append(rightStarTextContainer.DOScale(1, 0.2f));
        }

        // Trophies animate only in PVP, in step with Init hiding them for PVE and FTUE.
        if (battleType == BattleType.PVP)
        {
            tweenSequence.Append(tropiesRectTransform.DOScale(1, 0.2f)).OnStart(() =>
            {
                audioManager.PlaySound(AudioList.GenericPopup);
            });
        }

        if (battleResultPopupInfoVO.isVictory)
        {
            // Init activates at most one of the crate and no-crate panels, so only one of these
            // two branches adds a step.
            if (crateRewardsRectTransform.gameObject.activeSelf)
            {
                tweenSequence.Append(crateRewardsRectTransform.DOScale(1, 0.5f).OnStart(() =>
                {
                    audioManager.PlaySound(AudioList.GenericPopup);
                }));
            }
            else if (nocrateRewardsRectTransform.gameObject.activeSelf)
            {
                tweenSequence.Append(nocrateRewardsRectTransform.DOScale(1, 0.5f).OnStart(() =>
                {
                    audioManager.PlaySound(AudioList.GenericPopup);
                }));
            }

            if (tokenRewardRectTransform.gameObject.activeSelf)
            {
                tweenSequence.Append(tokenRewardRectTransform.DOScale(1, 0.5f).OnStart(() =>
                {
                    audioManager.PlaySound(AudioList.GenericPopup);
                }));
            }
            if (currencyRewardRectTransform.gameObject.activeSelf)
            {
                tweenSequence.Append(currencyRewardRectTransform.DOScale(1, 0.5f).OnStart(() =>
                {
                    audioManager.PlaySound(AudioList.GenericPopup);
                }));
            }
        }
        else
        {
            tweenSequence.Append(tipContainer.DOScale(1, 0.5f).OnStart(() =>
            {
                audioManager.PlaySound(AudioList.GenericPopup);
            }));
        }

        // button bounces in
        if (isVictory)
            tweenSequence.Append(okButtonRectTransform.DOScale(1, 0.5f)).OnStart(() => { audioManager.PlaySound(AudioList.GenericPopup); });
        else if (battleType == BattleType.PVP || battleType == BattleType.FTUE)
        {
            // A PVP or FTUE defeat shows only the OK button, matching the buttons Init activated.
            tweenSequence.Append(okButtonRectTransform.DOScale(1, 0.5f)).OnStart(() => { audioManager.PlaySound(AudioList.GenericPopup); });
        }
        else
        {
            // Retry pops in before leave, each over half a second.
            tweenSequence.Append(retryButtonRectTransform.DOScale(1, 0.5f)).OnStart(() => { audioManager.PlaySound(AudioList.GenericPopup); });
            tweenSequence.Append(leaveButtonRectTransform.DOScale(1, 0.5f)).OnStart(() => { audioManager.PlaySound(AudioList.GenericPopup); });
        }

        // Nothing plays until this call. Every step above is only queued until the sequence starts
        // here.
        tweenSequence.Play();
    }

    /// <summary>
    /// Completing the sequence before killing it snaps every element to its final state, so the
    /// screen is not left half animated while the next scene loads.
    /// </summary>
    public void OnOKClicked()
    {
        // kill the tween
        tweenSequence.Complete();
        tweenSequence.Kill();

        loadSceneCommand.Fire("Game");
    }

    public void OnLeaveClicked()
    {
        // kill the tween
        tweenSequence.Complete();
        tweenSequence.Kill();

        loadSceneCommand.Fire("Game");
    }

    public void OnRetryClicked()
    {
        // kill the tween
        tweenSequence.Complete();
        tweenSequence.Kill();

        // Reloads the battle scene and passes whether the battle that just ended was a Test
        // battle.
        loadBattleSceneCommand.Fire(battleType == BattleType.Test);
    }
}
