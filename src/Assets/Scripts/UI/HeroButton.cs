/*
 * Drives one hero's UI button. Init binds it to a unit, that unit's skill component and an overlay
 * transform, loads the icons, subscribes to the unit's death event, and rebuilds the status icons
 * whenever the unit's alter collection gains or loses an entry. While a unit is bound, Update
 * refreshes the selection frame, the health colors and the cooldown overlay every frame from the
 * unit's components. The public methods with (object, EventArgs) signatures play DOTween
 * animations: a looping pulse on the spell image, a bouncing star, and a red or green icon flash.
 * Death, or DesactivateFeedBackEffect, clears the bound unit, which stops those per-frame
 * refreshes.
 */
using UnityEngine;
using UnityEngine.UI;
using Zendenor;
using Zenject;
using DG.Tweening;
using System;
using UniRx;
using BriroTia;

    public class HeroButton : MonoBehaviour
    {
        /// <summary>
        /// Injected by Zenject and used to resolve every texture and sprite by id.
        /// </summary>
        [Inject]
        GlobalResourcesManager globalResourcesManager;
        /// <summary>
        /// Holds the alter definitions that RefreshStatus looks up by id.
        /// </summary>
        [Inject]
        GameDataModel gameDataModel;

        #region Events
        /// <summary>
        /// OnClick raises this with the bound unit. OnCharDeath sets it to null, so a dead hero's
        /// button stops forwarding plain clicks. SkillClicked is left in place.
        /// </summary>
        public Action<UnitAI> Clicked;
        /// <summary>
        /// Raised by OnSkillClicked, either directly or from OnClick when the unit is selected and
        /// its skill is active.
        /// </summary>
        public Action<UnitAI> SkillClicked;
        #endregion

        #region Inspector
        [SerializeField]
        Slider hpBar;
        [SerializeField]
        Image hpFillImage;
        [SerializeField]
        Image background;
        [SerializeField]
        RawImage icon;
        [SerializeField]
        Image selectionBox;
        /// <summary>
        /// Index 0 is shown while the unit's GameObject is active. Index 1 is shown when it is
        /// inactive or dead, so the array needs at least two entries.
        /// </summary>
        [SerializeField]
        Sprite[] selectionBoxes;

        [SerializeField]
        Image coolDownOverlayImage;
        [SerializeField]
        GameObject deadCross;

        [SerializeField]
        Image skillIcon;
        [SerializeField]
        Transform skillFeedbackContainer;

        [SerializeField]
        RectTransform starReady;
        [SerializeField]
        RectTransform iconReady;
        /// <summary>
        /// UpdateHealth tests these in order from highest to lowest and needs at least five
        /// entries. A ratio at or below the last entry leaves the previous colors in place.
        /// </summary>
        [SerializeField]
        float[] healthThreshold;
        /// <summary>
        /// Matched to healthThreshold by index.
        /// </summary>
        [SerializeField]
        Color32[] hpColors;

        [SerializeField]
        BriroTiaButton briroTiaButton;

        [SerializeField]
        Transform statusRoot;
        [SerializeField]
        Image alterIconPrefab;
        [SerializeField]
        Image spellIdleImage;
        [SerializeField]
        RectTransform spellIdleRectTransform;
        /// <summary>
        /// Used as a sizeDelta, not a position. The pulse grows the spell image from this size
        /// toward spellIdleEndPosition.
        /// </summary>
        [SerializeField]
        Vector2 spellIdleStartPosition;
        [SerializeField]
        Vector2 spellIdleEndPosition;
        #endregion

        #region Fields
        /// <summary>
        /// Null means no live unit. Init sets it, and death and DesactivateFeedBackEffect clear it.
        /// Update and ApplySkillReadyEffect both check it.
        /// </summary>
        UnitAI character;
        IDefensiveComponent unitDefensiveComponent;
        ISkillComponent unitSkillComponent;
        Transform displayOverTransform;
        /// <summary>
        /// The looping idle tween. StartEffect builds it once and then reuses it by rewinding.
        /// </summary>
        Sequence sequence;
        /// <summary>
        /// The size halfway between the start and end sizes, computed in Init.
        /// </summary>
        Vector2 spellIdleMidPosition;
        #endregion

        public class Factory : Factory<HeroButton> { }

        public void Init(UnitAI character, ISkillComponent unitSkillComponent, Transform displayOverTransform)
        {
            this.character = character;
            this.unitSkillComponent = unitSkillComponent;
            this.displayOverTransform = displayOverTransform;

            spellIdleImage.color = new Color(1f, 1f, 1f, 0f);
            spellIdleRectTransform.sizeDelta = spellIdleStartPosition;
            // For example, a start of (100,100) and an end of (200,200) give a middle of
            // (150,150). This must be computed before StartEffect, because the first StartEffect
            // call bakes this value into the sequence.
            spellIdleMidPosition = spellIdleStartPosition + (spellIdleEndPosition - spellIdleStartPosition) / 2f;
            StartEffect();

            icon.texture = globalResourcesManager.GetResourceById<Texture2D>(character.IconId);
            hpBar.value = 1;
            // The star stays at zero scale until ApplySkillReadyEffect bounces it.
            starReady.localScale = Vector3.zero;
            iconReady.gameObject.SetActive(true);
            starReady.gameObject.SetActive(true);
            // The cross stays collapsed until OnCharDeath scales it up.
            deadCross.transform.localScale = Vector3.zero;
            skillIcon.sprite = globalResourcesManager.GetResourceById<Sprite>(character.HeroVO.skillVO.IconId);

            // The unit must have an IDefensiveComponent, because UpdateHealth reads it every
            // frame.
            unitDefensiveComponent = character.GetComponent<IDefensiveComponent>();
            unitDefensiveComponent.OnDestroyed += OnCharDeath;

            // AddTo disposes these subscriptions together with this GameObject.
            character.HeroVO.CurrentAlters
                .ObserveAdd()
                .Subscribe(_ =>
            {
                RefreshStatus();
            })
                .AddTo(this);

            character.HeroVO.CurrentAlters
    .ObserveRemove()
    .Subscribe(_ =>
    {
        RefreshStatus();
    })
    .AddTo(this);
        }

        /// <summary>
        /// Rebuilds the icons from the whole current alter set instead of diffing. Unity defers
        /// Destroy, so removing children while enumerating statusRoot is allowed. Alters with no
        /// matching AlterVO get no icon.
        /// </summary>
        private void RefreshStatus()
        {
            foreach (Transform oldIcon in statusRoot)
                Destroy(oldIcon.gameObject);
            if (character != null && character.HeroVO != null && character.HeroVO.CurrentAlters != null)
            {
                foreach (var alterType in character.HeroVO.CurrentAlters)
                {
                    // The alter value is cast to int to match AlterVO.Id, using a linear search
                    // for each alter.
                    AlterVO alterVO = gameDataModel.Alters.Find(alter => alter.Id == (int)alterType);
                    if (alterVO != null)
                    {
                        Image instance = Instantiate(alterIconPrefab, statusRoot, false);
                        instance.sprite = globalResourcesManager.GetResourceById<Sprite>(alterVO.IconId);
                    }
                }
            }
        }

        public void SetButtonState(bool IsInteractble)
        {
            briroTiaButton.SetButtonState(IsInteractble);
        }

        /// <summary>
        /// The first call builds an endless sequence. For 0.5s the image grows to the middle size
        /// while fading in, then for 0.5s it grows to the end size while fading out. OnStepComplete
        /// snaps it back to the transparent start size before the next loop. Later calls rewind and
        /// replay that same sequence.
        /// </summary>
        void StartEffect()
        {
            if (sequence != null)
            {
                sequence.Rewind();
                sequence.Play();
            }
            else
            {
                sequence = DOTween.Sequence()
                    .Append(spellIdleRectTransform.DOSizeDelta(spellIdleMidPosition, 0.5f).SetEase(Ease.InCubic))
                    .Join(spellIdleImage.DOColor(new Color(1f, 1f, 1f, 1f), 0.5f).SetEase(Ease.InCubic))
                    .Append(spellIdleRectTransform.DOSizeDelta(spellIdleEndPosition, 0.5f).SetEase(Ease.InCubic))
                    .Join(spellIdleImage.DOColor(new Color(1f, 1f, 1f, 0f), 0.5f).SetEase(Ease.InCubic))
                    .OnStepComplete(() =>
                    {
                        spellIdleImage.color = new Color(1f, 1f, 1f, 0f);
                        spellIdleRectTransform.sizeDelta = spellIdleStartPosition;
                    })
                    .SetLoops(-1);
            }
        }
        /// <summary>
        /// DOTween's Rewind resets and pauses the sequence, and the lines after it force the hidden
        /// start state. Init must have run first, because that is where the sequence is created.
        /// </summary>
        void StopEffect()
        {
            sequence.Rewind();
            spellIdleImage.color = new Color(1f, 1f, 1f, 0f);
            spellIdleRectTransform.sizeDelta = spellIdleStartPosition;
        }

        /// <summary>
        /// Stops the idle pulse and hides the star until the next ApplySkillReadyEffect.
        /// </summary>
        public void OnSkillActivated(object sender, EventArgs e)
        {
            StopEffect();
            starReady.localScale = Vector3.zero;
            starReady.gameObject.SetActive(false);
        }

        /// <summary>
        /// Moves the cross under displayOverTransform, scales it to 5.5 over 0.5s, then settles it
        /// at 1 over 0.25s. The unit is read from the event source because the character field is
        /// cleared before that point.
        /// </summary>
        void OnCharDeath(object source, EventArgs e)
        {
            deadCross.transform.SetParent(displayOverTransform);
            deadCross.transform.DOScale(5.5f, 0.5f).OnComplete(() =>
            {
                deadCross.transform.DOScale(1, 0.25f);
            });
            character = null;
            IDefensiveComponent defensiveComponent = source as IDefensiveComponent;
            UnitAI unitAI = defensiveComponent.gameObject.GetComponent<UnitAI>();
            hpBar.gameObject.SetActive(false);
            icon.gameObject.SetActive(true);
            starReady.gameObject.SetActive(false);
            StopEffect();
            iconReady.gameObject.SetActive(false);
            GetComponent<Button>().interactable = false;
            icon.texture = globalResourcesManager.GetResourceById<Texture2D>(unitAI.IconDeadId);
            // Shows the dead-or-inactive frame.
            selectionBox.sprite = selectionBoxes[1];
            Clicked = null;
        }

        /// <summary>
        /// The unit must be bound. After death the button is already made non-interactable.
        /// </summary>
        public void OnClick()
        {
            if (character.IsSelected && character.GetComponent<ISkillComponent>().IsActive)
            {
                OnSkillClicked();
            }
            else
            {
                if (Clicked != null)
                    Clicked(character);
            }
        }

        public void OnSkillClicked()
        {
            if (SkillClicked != null)
                SkillClicked(character);
        }

        void Update()
        {
            if (character != null)
            {
                UpdateCharacterInfo();
                UpdateSkillInfo();
            }
            else
            {
                // With no bound unit, the icon stays visible, for example showing the dead
                // texture.
                icon.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// An active unit gets frame 0 and a non-interactable button. An inactive unit gets frame 1
        /// and an interactable one.
        /// </summary>
        void UpdateCharacterInfo()
        {
            if (character.gameObject.activeSelf)
            {
                selectionBox.sprite = selectionBoxes[0];
                briroTiaButton.SetButtonState(false);
            }
            else
            {
                selectionBox.sprite = selectionBoxes[1];
                briroTiaButton.SetButtonState(true);
            }

            UpdateHealth();
        }
        void UpdateSkillInfo()
        {
            // For example, a readiness of 3 against a cooldown of 10 fills the overlay to 0.3.
            coolDownOverlayImage.fillAmount = (unitSkillComponent.SkillReadiness / unitSkillComponent.Cooldown);
        }
        void UpdateHealth()
        {
            // For example, with thresholds {0.8, 0.6, 0.4, 0.2, 0}, a ratio of 0.5 fails the first
            // two tests and passes the third, so it takes hpColors[2].
            float healthRatio = unitDefensiveComponent.Amount / unitDefensiveComponent.MaximumAmount;
            hpBar.value = healthRatio;
            if (healthRatio > healthThreshold[0])
            {
                hpFillImage.color = hpColors[0];
                background.color = hpColors[0];
            }
            else if (healthRatio > healthThreshold[1])
            {
                hpFillImage.color = hpColors[1];
                background.color = hpColors[1];
            }
            else if (healthRatio > healthThreshold[2])
            {
                hpFillImage.color = hpColors[2];
                background.color = hpColors[2];
            }
            else if (healthRatio > healthThreshold[3])
            {
                hpFillImage.color = hpColors[3];
                background.color = hpColors[3];
            }
            else if (healthRatio > healthThreshold[4])
            {
                hpFillImage.color = hpColors[4];
                background.color = hpColors[4];
            }
        }

        /// <summary>
        /// Does nothing once the unit is gone. The star scales to 1.25, 1, 1.25 and 1 at 0.2s each,
        /// then shrinks to 0 over 0.4s, for 1.2s in total. After that the idle pulse restarts.
        /// </summary>
        public void ApplySkillReadyEffect(object sender, EventArgs e)
        {
			if (character == null) 
			{
				return;
			}
            starReady.localScale = Vector3.zero;
            iconReady.gameObject.SetActive(true);
            starReady.gameObject.SetActive(true);

            DOTween.Sequence()
               .Append(starReady.DOScale(1.25f, .2f).SetEase(Ease.InCubic))
               .Append(starReady.DOScale(1f, .2f).SetEase(Ease.InCubic))
               .Append(starReady.DOScale(1.25f, .2f).SetEase(Ease.InCubic))
               .Append(starReady.DOScale(1f, .2f).SetEase(Ease.InCubic))
               .Append(starReady.DOScale(0f, .4f).SetEase(Ease.InCubic));

            StartEffect();
        }

        /// <summary>
        /// The args are expected to be ReceiverComponentEventArgs. A negative IssuedAmount flashes
        /// the icon red, and any other amount, zero included, flashes it green, each taking 0.1s
        /// out and 0.1s back to white. The icon is reset to white first, so overlapping flashes
        /// begin from white.
        /// </summary>
        public void OnDamageReceived(object sender, EventArgs e)
        {
            ReceiverComponentEventArgs receiverArgs = e as ReceiverComponentEventArgs;
            icon.color = Color.white;

            if(receiverArgs.IssuedAmount < 0)
            {
                DOTween.Sequence()
               .Append(icon.DOColor(new Color32(255, 0, 0, 255), 0.1f).SetEase(Ease.InCubic))
               .Append(icon.DOColor(new Color32(255, 255, 255, 255), 0.1f).SetEase(Ease.InCubic));
            }
            else
            {
                DOTween.Sequence()
               .Append(icon.DOColor(new Color32(0, 255, 0, 255), 0.1f).SetEase(Ease.InCubic))
               .Append(icon.DOColor(new Color32(255, 255, 255, 255), 0.1f).SetEase(Ease.InCubic));
            }
        }
        public void SetFeedbackSkillParent(Transform newParent)
        {
        }

        /// <summary>
        /// Clearing the unit and disabling the component stops Update. Handlers called afterwards
        /// still run, but ApplySkillReadyEffect returns early.
        /// </summary>
        public void DesactivateFeedBackEffect()
        {
            character = null;
            enabled = false;
        }
    }
