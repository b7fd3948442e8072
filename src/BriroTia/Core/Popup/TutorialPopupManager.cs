/*
 * Drives the on-screen tutorial by showing the popup layout for each step, a name-entry field, and
 * bouncing arrow, finger and highlight markers that point at buildings, map points and UI
 * elements. A step's layout is chosen by matching its Layout value against the serialized
 * tag-to-layout list. Each looping tween is kept in a field so the next show or hide can kill it
 * before another one starts. Each of those tweens is created while DOTween's default time-scale
 * independence is switched on and then off again. OnOkClick, DismissTutorial and OnValidateInput
 * turn player input into tutorial signals or the set-user-name command.
 */
using DG.Tweening;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
    public class TutorialPopupManager : MonoBehaviour
    {
        [Inject] private GlobalResourcesManager globalResourcesManager;
        [Inject] private TutorialSignal.DismissCurrentTutorial dismissTutorial;
        [Inject] private TutorialSignal.CloseTutorialPopup closeTutorialPopup;
        [Inject] private TutorialSignal.OnBattleButtonClick onBattleButtonClick;
        [Inject] private SetUserNameServiceCommand setUserNameCommand;
        [Inject] private GameDataModel gameDataModel;
        [Inject] private AudioManager audioManager;

        /// <summary>
        /// Pairs each TutorialLayout value with its view. Lookups use List.Find, so only the first
        /// entry for a duplicated type is ever shown.
        /// </summary>
        [SerializeField] private List<TagToLayout> tagToLayout;

        [SerializeField] private GameObject buildingHighlight;
        [SerializeField] private GameObject mapPointHighlight;
        [SerializeField] private Transform uiTmpParent;

        [SerializeField] private TutorialLayoutView inputNameLayout;
        [SerializeField] private TMP_InputField inputField;

        [SerializeField] private Transform arrow;
        [SerializeField] private Transform finger;

        [SerializeField] private GameObject gameIntroPrefab;

        [SerializeField] private TutorialWhatNewPanel WhatNewContainer;
        [Inject] UISignal.DisplayMessageSignal displayMessageSignal;

        Tweener currentUIHighlightTween;

        /// <summary>
        /// arrowTween drives the shared arrow and fingerTween the shared finger, while
        /// battleArrowTween drives the arrow under the object passed to ActivateBattleArrow.
        /// </summary>
        Tween arrowTween;
        Tween fingerTween;

        Tween battleArrowTween;

        [SerializeField] private GameObject arrowPrefab;

        public GameObject MapPointHighlight { get { return mapPointHighlight; } }
        public Transform UiTmpParent { get { return uiTmpParent; } }
        public GameObject GameIntroPrefab { get { return gameIntroPrefab; } }
        public GameObject ArrowPrefab { get { return arrowPrefab; } }

        /// <summary>
        /// Everything starts hidden, so each later step only switches on the parts it needs.
        /// </summary>
        private void Awake()
        {
            HidePopups();
            HideHighlight();
            HideArrow();
            HideFinger();
        }

        public void ShowInputName(TutorialStepVO currentStep)
        {
            // The maximum length is read from config on every show. The minimum length is checked
            // separately in OnValidateInput.
            inputField.characterLimit = gameDataModel.GameConfigs.PlayerNameMaxLength;
            inputNameLayout.gameObject.SetActive(true);

            if (inputNameLayout.Text != null)
            {
                inputNameLayout.Text.text =  Language.Get(currentStep.Text);
            }          
        }

        public void ActivateBattleArrow(GameObject uiGameObject)
        {
            // The bounce moves the first child, not the object itself, so the object needs at
            // least one child.
            Transform arrow = uiGameObject.transform.GetChild(0);
            uiGameObject.gameObject.SetActive(true);

            if (battleArrowTween != null)
            {
                battleArrowTween.Kill();
            }

            // The flag is a default read only when a tween is created. Turning it on around this
            // single call makes just this loop ignore Time.timeScale, so it keeps bouncing while
            // the game is slowed or paused, and later tweens are unaffected.
            DOTween.defaultTimeScaleIndependent = true;
            battleArrowTween = arrow.DOLocalMoveY(100, 0.5f)
                                           .SetLoops(-1, LoopType.Yoyo);
            DOTween.defaultTimeScaleIndependent = false;
            // Each call adds one subscription, and RemoveBattleArrowTween removes one. A click on
            // the battle button therefore stops the loop and unhooks the handler.
            onBattleButtonClick += RemoveBattleArrowTween;
        }

        /// <summary>
        /// Only the loop is killed, and the object stays active with its child wherever the tween
        /// left it.
        /// </summary>
        public void RemoveBattleArrowTween()
        {
            if (battleArrowTween != null)
            {
                battleArrowTween.Kill();
            }
            onBattleButtonClick -= RemoveBattleArrowTween;
        }

        public void OnValidateInput(string value)
        {
            // The length is compared untrimmed, so spaces count. With a minimum of 3, "Al" shows
            // the negative alert with 3 formatted into it, while "Ali" fires the command.
            if (value.Length >= gameDataModel.GameConfigs.PlayerNameMinLength)
            {
                SetUserNameRequestVO request = new SetUserNameRequestVO(value);
                setUserNameCommand.Fire(request);
            }
            else
            {
                displayMessageSignal.Fire(string.Format(Language.Get("RC_NEGATIVE_ALERT_047"), gameDataModel.GameConfigs.PlayerNameMinLength), MessageType.Negative);
            }
        }

        public TutorialLayoutView GetStepLayout(TutorialStepVO step)
        {
            // Logs and returns null when no entry matches, so callers must check for null.
            TagToLayout layout = tagToLayout.Find((l) => l.Type == step.Layout);

            if (layout == null)
            {
                Debug.LogError("unknown layout : " + step.Layout);
                return null;
            }
            return layout.Layout;
        }


        public void ShowPopup(TutorialStepVO currentStep, bool showDismiss, bool showAnim = true)
        {

            TagToLayout layout = tagToLayout.Find((l) => l.Type == currentStep.Layout);
            if (layout == null)
            {
                Debug.LogError("unknown layout : " + currentStep.Layout);
                return;
            }

            layout.Layout.gameObject.SetActive(true);
            layout.Layout.DismissButton.SetActive(showDismiss);

            if (layout.Layout.Icon != null)
            {
                // An icon resource id of 0 means the step has no icon, so the icon object is
                // hidden instead of keeping an earlier texture.
                if (currentStep.IconResourceId != 0) { 
                    layout.Layout.Icon.gameObject.SetActive(true);
                    layout.Layout.Icon.texture = globalResourcesManager.GetResourceById<Texture2D>(currentStep.IconResourceId);
                }
                else
                {
                    layout.Layout.Icon.gameObject.SetActive(false);
                }
            }

            if (layout.Layout.Text != null)
            {
                layout.Layout.Text.text = Language.Get(currentStep.Text);
            }

            // The sound and the "In" trigger play together, and only when the layout has an
            // Animator and showAnim is true.
            if (layout.Layout.Animator != null && showAnim)
            {
                audioManager.PlaySound(AudioList.TroopAppearDialogue);
                layout.Layout.Animator.SetTrigger("In");
            }
        }


        public void ShowWhatNewPanel(TutorialStepVO currentStep)
        {
            // The step's Text and icon texture are handed to the panel, which is then shown.
            WhatNewContainer.Init(currentStep.Text, globalResourcesManager.GetResourceById<Texture2D>(currentStep.IconResourceId));
            WhatNewContainer.Show();
        }

        internal void HidePopups()
        {
            inputNameLayout.gameObject.SetActive(false);
            // Icon textures are also cleared, so a layout shown again without an icon holds no
            // earlier image.
            for (int i = 0, imax = tagToLayout.Count; i < imax; i++)
            {
                TutorialLayoutView layout = tagToLayout[i].Layout;
                layout.gameObject.SetActive(false);
                if (layout.Icon != null)
                {
                    layout.Icon.texture = null;
                }
            }
        }

        public void OnOkClick()
        {
            closeTutorialPopup.Fire();
        }

        public void DismissTutorial()
        {
            dismissTutorial.Fire();
        }       

        public void UpdateArrow(Vector3 position)
        {
            // Only the outer transform moves, so the bouncing child follows it without restarting
            // its loop.
            arrow.transform.position = position;
        }

        public void UpdateFinger(Vector3 position)
        {
            finger.transform.position = position;
        }       

        public void ShowArrow(Vector3 position)
        {
            Transform currentArrow = arrow.GetChild(0);
            // A killed tween leaves the child mid-bounce. Resetting it to the parent's origin
            // makes the new loop run from local Y 0 to 100.
            currentArrow.transform.localPosition = Vector3.zero;

            arrow.gameObject.SetActive(true);
            arrow.transform.position = position;

            if (arrowTween != null)
            {
                arrowTween.Kill();
            }

            DOTween.defaultTimeScaleIndependent = true;
            arrowTween = currentArrow.DOLocalMoveY(100, 0.5f)
                                         .SetLoops(-1, LoopType.Yoyo);
            DOTween.defaultTimeScaleIndependent = false;
        }

        public void ShowFinger(Vector3 position, bool turnFinger)
        {
            Transform currentFinger = finger.GetChild(0);
            currentFinger.transform.localPosition = Vector3.zero;

            finger.gameObject.SetActive(true);
            finger.transform.position = position;
            // A turned finger is rotated 180° about Z and its child bounces to local Y -100
            // instead of 100. Because that movement happens in the rotated parent's frame, it runs
            // along the flipped direction.
            finger.transform.rotation = turnFinger == true ? Quaternion.Euler(new Vector3(0, 0, 180)) : Quaternion.identity;

            if (fingerTween != null)
            {
                fingerTween.Kill();
            }

            DOTween.defaultTimeScaleIndependent = true;

            fingerTween = turnFinger ? currentFinger.DOLocalMoveY(-100, 0.5f)
                                          .SetLoops(-1, LoopType.Yoyo)
                                   : currentFinger.DOLocalMoveY(100, 0.5f)
                                            .SetLoops(-1, LoopType.Yoyo);

            DOTween.defaultTimeScaleIndependent = false;
        }


        public void ShowMapHighlight(Vector3 position)
        {
            // The map highlight is only placed and shown, with no tween, and HideHighlight turns
            // it off.
            mapPointHighlight.transform.position = position;
            mapPointHighlight.SetActive(true);
        }

        public void FadeGameUI(GameObject uiGameObject, float endValue, float time)
        {
            // Only objects with a CanvasGroup fade, and others are silently skipped. The fade is
            // not stored, so nothing here can kill it, and it follows the normal time scale.
            CanvasGroup canvasGroup = uiGameObject.GetComponent<CanvasGroup>();
            if (canvasGroup != null)
            {
                DOTween.To(() => canvasGroup.alpha,
                        x => canvasGroup.alpha = x,
                        endValue,
                        time);
            }
        }

        public void HideArrow()
        {
            if(arrowTween != null)
            {
                arrowTween.Kill();
            }
            arrow.gameObject.SetActive(false);
        }

        public void HideFinger()
        {
            if(fingerTween != null)
            {
                fingerTween.Kill();
            }
            finger.gameObject.SetActive(false);
        }

        internal void HighlightBuilding(int actionResourceId, string targetTab)
        {
            // Slot ids of 0 or below skip the building search.
            if (actionResourceId > 0)
            {
                // Scans every active TutorialBuilding in the scene on each call, and the first one
                // whose SlotId matches wins.
                TutorialBuilding[] tutorialBuildings = FindObjectsOfType<TutorialBuilding>();
                foreach(TutorialBuilding tutorialBuilding in tutorialBuildings)
                {
                    if(tutorialBuilding.SlotId == actionResourceId)
                    {
                        buildingHighlight.transform.position = tutorialBuilding.transform.position;
                        buildingHighlight.SetActive(true);
                        break;
                    }
                }                        
            }

            // The structure search runs after the building search, so when both match the
            // highlight ends up at the structure's position.
            if (!string.IsNullOrEmpty(targetTab))
            {
                TutorialStructure[] tutorialStructures = FindObjectsOfType<TutorialStructure>();
                foreach (TutorialStructure tutorialStructure in tutorialStructures)
                {
                    if (tutorialStructure.Tag == targetTab)
                    {
                        /// Set position of highlight with force position cause on HUD position of the dwelling isn't correct
                        if (tutorialStructure.ForcePosition == Vector3.zero)
                        {
                            buildingHighlight.transform.position = tutorialStructure.transform.position;
                        }
                        else
                        {
                            buildingHighlight.transform.position = tutorialStructure.ForcePosition;
                        }
                       
                        buildingHighlight.SetActive(true);
                        break;
                    }
                }

            }

            // The tween and finger start even when neither search matched. The highlight then
            // stays at its last position and keeps whatever active state it had.
            DOTween.defaultTimeScaleIndependent = true;

            // Resetting the scale makes the yoyo run between 1 and 1.2 even if an earlier tween
            // stopped partway.
            buildingHighlight.transform.localScale = Vector3.one;
            currentUIHighlightTween = buildingHighlight.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.5f).SetLoops(-1, LoopType.Yoyo).OnUpdate(() => {

                // Runs on every tween update and re-projects the highlight's world position
                // through Camera.main, so the finger stays over it while the camera moves.
                UpdateFinger(Camera.main.WorldToScreenPoint(buildingHighlight.transform.position));
            });
            DOTween.defaultTimeScaleIndependent = false;
            ShowFinger(Camera.main.WorldToScreenPoint(buildingHighlight.transform.position), false);
        }

        public void HideHighlight()
        {
            mapPointHighlight.SetActive(false);
            // Kill(true) asks DOTween to complete the tween before killing it. The finger is not
            // hidden here, because HideFinger does that.
            currentUIHighlightTween.Kill(true);
            buildingHighlight.SetActive(false);
        }

        /// <summary>
        /// Serializable so the list can be edited in the Inspector as pairs of layout type and
        /// view.
        /// </summary>
        [System.Serializable]
        private class TagToLayout
        {
            [SerializeField]
            public TutorialLayout Type;
            [SerializeField]
            public TutorialLayoutView Layout;
        }
    }
}
