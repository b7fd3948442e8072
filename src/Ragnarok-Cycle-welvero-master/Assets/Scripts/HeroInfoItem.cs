/*
 * Renders one card of a hero list. The card shows either a hero the user holds (Init with a
 * UserHeroVO) or a hidden placeholder (InitAsComingSoon with a picture index). Init ties the card
 * to the hero's IsNewReactive and DataChanged streams, so Refresh redraws it whenever the data
 * flags a change, and then leaves the card in its unselected state through Desactivate. Activate
 * and Desactivate switch between the selected view (info panel, highlight) and the list view
 * (progress slider, locked label), and each reports the card's transform and deck membership to
 * the owner's callbacks. The nested Pool drops the stream subscriptions when a card goes back to
 * the pool.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
    public class HeroInfoItem : MonoBehaviour, IIdentifiableItemVO {
        [Inject]
        UISignal.DisplayMessageSignal displayMessageSignal;
        [Inject]
        MarkHeroAsSeenCommand markHeroAsSeenCommand;
        [Inject]
        ShowHeroInfoCommand showHeroInfoCommand;
        [Inject]
        GlobalResourcesManager globalResourcesManager;
        [Inject]
        GameDataModel gameDataModel;

        [SerializeField] RawImage classImage;
        [SerializeField] RagnaUIText nameLabel;
        [SerializeField] RagnaUIText infoButtonText;
        [SerializeField] RawImage icon;
        [SerializeField] GameObject levelBox;
        [SerializeField] RagnaUIText level;
        [SerializeField] Slider promoteSlider;
        [SerializeField] RagnaUIText promoteLabel;
        [SerializeField] Image promoteSliderFill;
        [SerializeField] Image promoteIcon;
        [SerializeField] Sprite[] promoteSliderSprites;
        [SerializeField] Sprite[] promoteIconSprites;
        [SerializeField] GameObject highlightedBox;
        [SerializeField] Image highlightedBoxImage;
        [SerializeField] Sprite[] highlightedBoxesSprites;
        [SerializeField] Image infoButtonImage;
        [SerializeField] Sprite[] infoButtonSprites;
        [SerializeField] GameObject infoTransform;
        [SerializeField] CanvasGroup canvasGroup;
        [SerializeField] GameObject IsNewGameObject;
        [SerializeField] Image rarityBox;
        [SerializeField] Sprite[] rarityBoxes;
        [SerializeField] RagnaUIText notFoundLabel;
        [SerializeField] Animator upgradableAnimator;
        [SerializeField] GameObject shineEffect;
        [SerializeField] GameObject useButton;

        public UserHeroVO VO { get; private set; }
        public int Id { get; private set;}
        /// <summary>
        /// Callbacks set by the owning list; each gets the card's Id, which is -1 for a
        /// placeholder.
        /// </summary>
        public Action<int> OnClickAction;
        public Action<int> OnUseAction;
        /// <summary>
        /// These receive the card's transform and a flag that is true when the hero's DeckIndex is
        /// not -1.
        /// </summary>
        public Action<Transform, bool> OnActivated;
        public Action<Transform, bool> OnDeactivated;
        bool isComingSoon;
        int comingSoonIndex;
        bool isSelected = false;
        
        /// <summary>
        /// Current subscriptions to the bound hero's streams, kept so Init, InitAsComingSoon and
        /// the pool can dispose them before the card is reused.
        /// </summary>
        IDisposable isNew;
        IDisposable dataChanged;
        
        public GameObject InfoButton
        {
            get { return infoButtonImage.gameObject; }
        }

        /// <summary>
        /// Only switches the card into placeholder mode and unbinds the previous hero; nothing is
        /// drawn until Refresh is called, and its placeholder branch reads comingSoonIndex rather
        /// than VO.
        /// </summary>
        public void InitAsComingSoon(int index)
        {
            isComingSoon = true;
            comingSoonIndex = index;

            if (isNew != null) { isNew.Dispose(); }
            if (dataChanged != null) { dataChanged.Dispose(); }

            Id = -1;
            VO = null;
        }

        public void Init(int id, UserHeroVO vo)
        {
            // Earlier subscriptions are disposed first, otherwise a reused card would keep
            // redrawing for the hero it showed before.
            if (isNew != null) { isNew.Dispose(); }
            if (dataChanged != null) { dataChanged.Dispose(); }
            
            Id = id;
            VO = vo;
			// Cleared before subscribing, because the DataChanged handler calls Refresh, which
			// branches on this flag.
			isComingSoon = false;

            isNew = VO.IsNewReactive.Subscribe(IsNewValue => { IsNewGameObject.SetActive(IsNewValue); }).AddTo(this);
            // The handler refreshes on every value it receives, then writes false back so the
            // change flag counts as consumed; AddTo(this) also ends the subscription when the
            // GameObject is destroyed.
            dataChanged = VO.DataChanged.Subscribe(_ => 
            {
                Refresh(); 
                VO.DataChanged.Value = false; 
            }).AddTo(this);
          
            Desactivate();
        }

        public void Subscribe()
        { }

        public void Refresh()
        {
            notFoundLabel.gameObject.SetActive(isComingSoon);
            infoTransform.SetActive(isSelected);
            highlightedBox.SetActive(isSelected);

            // Identity scale and rotation are restored so transform changes left on a reused card
            // don't carry over.
            transform.localScale = Vector3.one;
            transform.localEulerAngles = Vector3.zero;

            // Hidden up front and shown again only by the hero branch, so placeholders never show
            // a class icon.
            classImage.gameObject.SetActive(false);
            
            if (isComingSoon)
            {
                // The texture name is built from the index, e.g. index 3 asks for
                // "button_hero-hidden_profile_3" with "heroesprofile" as second argument.
                icon.texture = globalResourcesManager.GetResourceByName<Texture>("button_hero-hidden_profile_" + comingSoonIndex, "heroesprofile");
                promoteSlider.gameObject.SetActive(false);
                notFoundLabel.text = "RC_GENERAL_PANEL_223".ToLocalizedString();
                rarityBox.sprite = rarityBoxes[0];
                IsNewGameObject.SetActive(false);
                levelBox.SetActive(false);
            }
            else
            {
                IsNewGameObject.SetActive(VO.IsNew);
                level.text = (VO.Level).ToFormattedPrice();
                nameLabel.text = VO.HeroVO.Name.ToLocalizedString();
                // A hero at level 0 shows its IconDeadId picture instead of IconId.
                icon.texture = globalResourcesManager.GetResourceById<Texture2D>(VO.Level == 0 ? VO.HeroVO.IconDeadId : VO.HeroVO.IconId);
                classImage.gameObject.SetActive(true);
                classImage.texture = globalResourcesManager.GetResourceById<Texture2D>(VO.HeroVO.ClassIconResourceId);

                // Three states drive the visuals: canLevelUp when tokens cover the upgrade price,
                // maxLevel at or beyond LevelMax, and locked when the hero has neither a level nor
                // tokens.
                var canLevelUp = VO.Tokens >= VO.TokenUpgradePrice;
                var maxLevel = VO.Level >= VO.HeroVO.LevelMax;
                var locked = VO.Level == 0 && VO.Tokens == 0;

                // At max level the bar is full; otherwise it shows the token ratio, e.g. 30 tokens
                // for a price of 50 gives 0.6 and the label "30/50". Sprite index 2 means max
                // level, 1 upgradable and 0 otherwise, so both promote sprite arrays need three
                // entries.
                promoteSlider.value = maxLevel ? 1 : (float)VO.Tokens / (float)VO.TokenUpgradePrice;
                promoteSliderFill.sprite = maxLevel ? promoteSliderSprites[2] : canLevelUp ? promoteSliderSprites[1] : promoteSliderSprites[0];

                var shine = !maxLevel && canLevelUp;

                // Parameters are written only while the animator's object is active, since an
                // inactive Animator isn't running its controller; the shine object is toggled
                // regardless.
                if (upgradableAnimator.gameObject.activeSelf)
                {
                    upgradableAnimator.SetBool("Shine", shine);
                }
                shineEffect.SetActive(shine);

                promoteIcon.sprite = maxLevel ? promoteIconSprites[2] : canLevelUp ? promoteIconSprites[1] : promoteIconSprites[0];
                promoteLabel.text = maxLevel ? "RC_GENERAL_PANEL_026".ToLocalizedString() : string.Format("{0}/{1}", VO.Tokens, VO.TokenUpgradePrice);
                notFoundLabel.gameObject.SetActive(locked);
                // The locked label shows the display name of the hero's MinLeagueId league.
                notFoundLabel.text = gameDataModel.LeagueModel.Get(VO.HeroVO.MinLeagueId).DisplayName.ToLocalizedString();
                levelBox.SetActive(VO.Level > 0);
                infoButtonImage.sprite = infoButtonSprites[canLevelUp ? 1 : 0];
                highlightedBoxImage.sprite = highlightedBoxesSprites[canLevelUp ? 1 : 0];
                // Locked heroes use frame 0; others index rarityBoxes by the Rarity enum's integer
                // value, so the array needs an entry for each value.
                rarityBox.sprite = rarityBoxes[locked ? 0 : (int)VO.HeroVO.Rarity];
                infoButtonText.text = canLevelUp ? "RC_GENERAL_BUTTON_028".ToLocalizedString() : "RC_GENERAL_BUTTON_020".ToLocalizedString();
                // Zero size delta and anchored position make the fill rect cover exactly the
                // anchors the Slider sets from its value.
                promoteSliderFill.rectTransform.sizeDelta = UnityEngine.Vector3.zero;
                promoteSliderFill.rectTransform.anchoredPosition = UnityEngine.Vector3.zero;
                // The use button appears only when DeckIndex is -1, the same value the callbacks
                // report as not being in a deck.
                useButton.SetActive(VO.DeckIndex == -1);
            }
        }

        /// <summary>
        /// For a placeholder the negative message is fired and the click is still forwarded, with
        /// Id -1.
        /// </summary>
        public void OnClick()
        {
            if (isComingSoon)
            {
                displayMessageSignal.Fire("RC_NEGATIVE_ALERT_050".ToLocalizedString(), MessageType.Negative);
            }

            if (OnClickAction != null)
            {
                OnClickAction(Id);
            }
        }

        public void ShowInfoButtonClicked()
        {
            showHeroInfoCommand.Fire(VO);
        }

        public void UseButtonClicked()
        {
            if (OnUseAction != null)
            {
                OnUseAction(Id);
            }
        }

        public void Activate()
        {
            isSelected = true;
            infoTransform.SetActive(true);
            // The selected view replaces the progress slider and locked label with the info panel
            // and highlight.
            promoteSlider.gameObject.SetActive(false);
            notFoundLabel.gameObject.SetActive(false);
            highlightedBox.SetActive(true);

            // Only new heroes send the mark-as-seen request, carrying the hero id and its VO.
            if (VO.IsNew)
            {
                markHeroAsSeenCommand.Fire(new MarkHeroAsSeenServiceRequestVO(VO.Id,VO));
            }
            
            if (OnActivated != null)
            {
                OnActivated(transform, VO.DeckIndex != -1);
            }
        }

        public void Desactivate()
        {
            isSelected = false;
            infoTransform.SetActive(false);
            // Restores the list view: the locked label for a hero with no level and no tokens, and
            // the slider once the hero has any level or tokens.
            notFoundLabel.gameObject.SetActive(VO.Level == 0 && VO.Tokens == 0);
            notFoundLabel.text = gameDataModel.LeagueModel.Get(VO.HeroVO.MinLeagueId).DisplayName.ToLocalizedString();
            highlightedBox.SetActive(false);
            promoteSlider.gameObject.SetActive(VO.Level > 0 || VO.Tokens > 0);

            var canLevelUp = VO.Tokens >= VO.TokenUpgradePrice;
            var maxLevel = VO.Level >= VO.HeroVO.LevelMax;
            var shine = !maxLevel && canLevelUp;
            if (upgradableAnimator.gameObject.activeSelf)
            {
                upgradableAnimator.SetBool("Shine", shine);
            }
            shineEffect.SetActive(shine);

            // Level-0 heroes fall back to frame 0 and the dead icon, the same choice Refresh
            // makes; other heroes keep what Refresh set.
            if(VO.Level == 0)
            {
                rarityBox.sprite = rarityBoxes[0];
                icon.texture = globalResourcesManager.GetResourceById<Texture2D>(VO.HeroVO.IconDeadId);
            }
            
            if (OnDeactivated != null)
            {
                OnDeactivated(transform, VO.DeckIndex != -1);
            }
        }

        public class Pool : MemoryPool<HeroInfoItem>
        {
            /// <summary>
            /// Disposing both subscriptions stops a pooled card from refreshing for its old hero
            /// while it waits to be spawned again; selection is also reset so it comes back
            /// unselected.
            /// </summary>
            protected override void OnDespawned(HeroInfoItem item)
            {
                base.OnDespawned(item);

                item.isSelected = false;
                if (item.isNew != null)
                {
                    item.isNew.Dispose();
                }
                if (item.dataChanged != null)
                {
                    item.dataChanged.Dispose();
                }
            }
        }
    }
}
