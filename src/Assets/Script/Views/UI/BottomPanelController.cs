/*
 * Drives the five-tab bottom navigation bar. Button clicks only fire the select-tab signal.
 * HandleTabChange, given the chosen tab, switches the audio, fires the home-tab tutorial signal
 * for Home and selects the matching button. Selecting re-enables the old button and disables the
 * new one. UpdateButtonsLayout then animates every button's min size and icon scale, moves the
 * shared tab label under the selected button, and slides the selection box with its two arrows.
 * Init runs on injection: it sizes the buttons, starts with Home selected and subscribes to the
 * colony-destroyed signal, which OnDestroy unsubscribes.
 */
using DG.Tweening;
using Zenject;
using System;
using UnityEngine;
using UnityEngine.UI;
namespace BriroTia
{
	public class BottomPanelController : MonoBehaviour
	{
		[Inject]
		private UISignal.SelectTabSignal selectTabSignalTrigger;

		[Inject]
		private UISignal.DisplayMessageSignal displayMessageSignal;

		[Inject]
		private TutorialSignal.OnSwitchToHomeTab onSwitchToHomeTabSignal;

		[Inject]
		private PlayerModel playerModel;

		[Inject]
		private GameDataModel gameDataModel;

		[Inject]
		private ServerModel serverModel;

		[Inject]
		private GameManager gameManager;

		[Inject]
		private AudioManager audioManager;

		[Inject]
		private UISignal.ColonyDestroyedSignal colonyDestroyedSignal;

		[Header("Names")]
		[SerializeField]
		private Localization colonyName;

		[SerializeField]
		private Localization heroesName;

		[SerializeField]
		private Localization homeName;

		[SerializeField]
		private Localization shopName;

		[SerializeField]
		private Localization socialName;

		[Header("Icons")]
		[SerializeField]
		private Image colonyIcon;

		[SerializeField]
		private Image heroesIcon;

		[SerializeField]
		private Image homeIcon;

		[SerializeField]
		private Image shopIcon;

		[SerializeField]
		private Image socialIcon;

		/// <summary>
		/// normalScale is for unselected icons, selectedScale for a selected tab other than Home,
		/// and homeSelectedScale for Home.
		/// </summary>
		[Header("IconSizes")]
		[SerializeField]
		private float normalScale;

		[SerializeField]
		private float selectedScale;

		[SerializeField]
		private float homeSelectedScale;

		/// <summary>
		/// A selected button's min size becomes (selectedFlexibleWidth, selectedHeight); unselected
		/// buttons get (1, unselectedHeight).
		/// </summary>
		[SerializeField]
		private float selectedFlexibleWidth;

		[SerializeField]
		private float selectedHeight;

		[SerializeField]
		private float unselectedHeight;

		/// <summary>
		/// Local X position of the selection box for each tab.
		/// </summary>
		[Header("SelectionBoxXAnchors")]
		[SerializeField]
		private float shopX;

		[SerializeField]
		private float heroesX;

		[SerializeField]
		private float homeX;

		[SerializeField]
		private float colonyX;

		[SerializeField]
		private float socialX;

		[Header("Buttons")]
		[SerializeField]
		private Button colonyButton;

		[SerializeField]
		private Button heroesButton;

		[SerializeField]
		private Button homeButton;

		[SerializeField]
		private Button shopButton;

		[SerializeField]
		private Button socialButton;

		[Header("Miscellaneous")]
		[SerializeField]
		private RectTransform homeContent;

		[SerializeField]
		private RectTransform homeTimer;

		[SerializeField]
		private RectTransform selectionBox;

		/// <summary>
		/// arrowsOffset is the arrows' resting distance either side of the box;
		/// arrowsOffsetAnimation is the extra overshoot used while moving.
		/// </summary>
		[SerializeField]
		private float arrowsOffset;

		[SerializeField]
		private float arrowsOffsetAnimation;

		[SerializeField]
		private RectTransform rightArrow;

		[SerializeField]
		private RectTransform leftArrow;

		/// <summary>
		/// Its AnimationTime is the duration of every tween in this panel.
		/// </summary>
		[SerializeField]
		private GameHudMediator gameHUD;

		[SerializeField]
		private GameObject destroyedColonyNotification;

		private LayoutElement colonyButtonLayoutElement;

		private LayoutElement homeLayoutElement;

		private LayoutElement heroesButtonLayoutElement;

		private LayoutElement socialButtonLayoutElement;

		private LayoutElement shopLayoutElement;

		/// <summary>
		/// Currently selected button, kept disabled by SelectButton so it cannot be clicked again.
		/// </summary>
		private Button selectedButton;

		private RectTransform rectTransform;

		/// <summary>
		/// One label shared by all tabs, reparented to whichever button is selected.
		/// </summary>
		private RagnaUIText tabNameLabel;

		/// <summary>
		/// Zenject calls this after filling the injected fields, so the signals can be used here.
		/// </summary>
		[Inject]
		private void Init()
		{
			colonyDestroyedSignal += new Action<bool>(SetDestroyColony);
			tabNameLabel = GetComponentInChildren<RagnaUIText>();
			rectTransform = gameObject.GetComponent<RectTransform>();
			colonyButtonLayoutElement = colonyButton.GetComponent<LayoutElement>();
			homeLayoutElement = homeButton.GetComponent<LayoutElement>();
			heroesButtonLayoutElement = heroesButton.GetComponent<LayoutElement>();
			socialButtonLayoutElement = socialButton.GetComponent<LayoutElement>();
			shopLayoutElement = shopButton.GetComponent<LayoutElement>();
			// Each of the five buttons prefers a sixth of the bar's width; for example, 1080 gives
			// 180 each.
			colonyButtonLayoutElement.preferredWidth = rectTransform.sizeDelta.x / 6f;
			homeLayoutElement.preferredWidth = rectTransform.sizeDelta.x / 6f;
			heroesButtonLayoutElement.preferredWidth = rectTransform.sizeDelta.x / 6f;
			socialButtonLayoutElement.preferredWidth = rectTransform.sizeDelta.x / 6f;
			shopLayoutElement.preferredWidth = rectTransform.sizeDelta.x / 6f;
			colonyButton.onClick.AddListener(OnColonyClicked);
			homeButton.onClick.AddListener(OnHomeClicked);
			heroesButton.onClick.AddListener(OnHeroesClicked);
			socialButton.onClick.AddListener(OnSocialClicked);
			shopButton.onClick.AddListener(OnShopClicked);
			// Home counts as selected from the start, so the first layout pass animates toward the
			// home layout.
			selectedButton = homeButton;
			UpdateButtonsLayout();
		}

		private void OnDestroy()
		{
			// Removes the same handler Init added, so the signal no longer calls into this
			// destroyed object.
			colonyDestroyedSignal -= new Action<bool>(SetDestroyColony);
		}

		private void SetDestroyColony(bool isDestroyed)
		{
			destroyedColonyNotification.SetActive(isDestroyed);
		}

		/// <summary>
		/// Only fires the select-tab signal; nothing here changes the visuals directly.
		/// </summary>
		public void ChangeTab(TabName tabName)
		{
			selectTabSignalTrigger.Fire(new Ref<TabName>(tabName));
		}

		private void OnColonyClicked()
		{
			ChangeTab(TabName.Colony);
		}

		private void OnHeroesClicked()
		{
			ChangeTab(TabName.Heroes);
		}

		private void OnHomeClicked()
		{
			ChangeTab(TabName.Home);
		}

		private void OnShopClicked()
		{
			ChangeTab(TabName.Shop);
		}

		private void OnSocialClicked()
		{
			ChangeTab(TabName.Social);
		}

		/// <summary>
		/// The tab sound plays only when the selection really changes. The old button is re-enabled
		/// before the swap and the new one disabled after layout. Reselecting the same button
		/// leaves it disabled. The new button must be non-null, since the last line uses it.
		/// </summary>
		private void SelectButton(Button newSelectedButton)
		{
			if (newSelectedButton != selectedButton)
			{
				audioManager.PlaySound(AudioList.TabSelect);
			}
			selectedButton.enabled = true;
			selectedButton = newSelectedButton;
			UpdateButtonsLayout();
			selectedButton.enabled = false;
		}

		private void UpdateButtonsLayout()
		{
			// Home is handled separately: besides size and scale, its content drops by the home
			// timer's height when selected and returns to 0 otherwise.
			ShortcutExtensions46.DOMinSize(homeLayoutElement, (selectedButton == homeButton) ? new Vector2(selectedFlexibleWidth, selectedHeight) : new Vector2(1f, unselectedHeight), gameHUD.AnimationTime);
			if (selectedButton == homeButton)
			{
				ShortcutExtensions.DOLocalMoveY(homeContent, -homeTimer.sizeDelta.y, gameHUD.AnimationTime);
				ShortcutExtensions.DOScale(homeIcon.rectTransform, homeSelectedScale, gameHUD.AnimationTime);
			}
			else
			{
				ShortcutExtensions.DOLocalMoveY(homeContent, 0f, gameHUD.AnimationTime);
				ShortcutExtensions.DOScale(homeIcon.rectTransform, normalScale, gameHUD.AnimationTime);
			}
			ShortcutExtensions46.DOMinSize(colonyButtonLayoutElement, (!(selectedButton == colonyButton)) ? new Vector2(1f, unselectedHeight) : new Vector2(selectedFlexibleWidth, selectedHeight), gameHUD.AnimationTime);
			ShortcutExtensions.DOScale(colonyIcon.rectTransform, (selectedButton != colonyButton) ? normalScale : selectedScale, gameHUD.AnimationTime);
			ShortcutExtensions46.DOMinSize(heroesButtonLayoutElement, (!(selectedButton == heroesButton)) ? new Vector2(1f, unselectedHeight) : new Vector2(selectedFlexibleWidth, selectedHeight), gameHUD.AnimationTime);
			ShortcutExtensions.DOScale(heroesIcon.rectTransform, (selectedButton != heroesButton) ? normalScale : selectedScale, gameHUD.AnimationTime);
			ShortcutExtensions46.DOMinSize(shopLayoutElement, (!(selectedButton == shopButton)) ? new Vector2(1f, unselectedHeight) : new Vector2(selectedFlexibleWidth, selectedHeight), gameHUD.AnimationTime);
			ShortcutExtensions.DOScale(shopIcon.rectTransform, (selectedButton != shopButton) ? normalScale : selectedScale, gameHUD.AnimationTime);
			ShortcutExtensions46.DOMinSize(socialButtonLayoutElement, (!(selectedButton == socialButton)) ? new Vector2(1f, unselectedHeight) : new Vector2(selectedFlexibleWidth, selectedHeight), gameHUD.AnimationTime);
			ShortcutExtensions.DOScale(socialIcon.rectTransform, (selectedButton != socialButton) ? normalScale : selectedScale, gameHUD.AnimationTime);
			// Maps the selected button to its box X; any button that is not shop, heroes, home or
			// colony falls through to socialX.
			float selectionBoxX = (selectedButton == shopButton) ? shopX : ((selectedButton == heroesButton) ? heroesX : ((selectedButton == homeButton) ? homeX : ((selectedButton != colonyButton) ? socialX : colonyX)));
			// The label text is the localized value of the selected tab's key.
			if (selectedButton == shopButton)
			{
				tabNameLabel.text = BriroTiaExtensions.ToLocalizedString(shopName.value);
			}
			else if (selectedButton == heroesButton)
			{
				tabNameLabel.text = BriroTiaExtensions.ToLocalizedString(heroesName.value);
			}
			else if (selectedButton == homeButton)
			{
				tabNameLabel.text = BriroTiaExtensions.ToLocalizedString(homeName.value);
			}
			else if (selectedButton == colonyButton)
			{
				tabNameLabel.text = BriroTiaExtensions.ToLocalizedString(colonyName.value);
			}
			else if (selectedButton == socialButton)
			{
				tabNameLabel.text = BriroTiaExtensions.ToLocalizedString(socialName.value);
			}
			// worldPositionStays false keeps the label's local layout, and SetAsLastSibling draws
			// it above the button's other children.
			tabNameLabel.gameObject.transform.SetParent(selectedButton.transform, worldPositionStays: false);
			tabNameLabel.gameObject.transform.SetAsLastSibling();
			// One sequence. First the box and both arrows move together, with the arrows
			// overshooting to selectionBoxX ± (arrowsOffset + arrowsOffsetAnimation). Then both
			// arrows settle at selectionBoxX ± arrowsOffset with InOutBounce. For example, a box
			// at 200 with offset 60 and animation 20 sends the arrows to 280 and 120, then to 260
			// and 140.
			TweenSettingsExtensions.Join(TweenSettingsExtensions.Append(TweenSettingsExtensions.Join(TweenSettingsExtensions.Join(TweenSettingsExtensions.Append(DOTween.Sequence(), ShortcutExtensions.DOLocalMoveX(selectionBox, selectionBoxX, gameHUD.AnimationTime)), ShortcutExtensions.DOLocalMoveX(rightArrow, selectionBoxX + arrowsOffset + arrowsOffsetAnimation, gameHUD.AnimationTime)), ShortcutExtensions.DOLocalMoveX(leftArrow, selectionBoxX - arrowsOffset - arrowsOffsetAnimation, gameHUD.AnimationTime)), TweenSettingsExtensions.SetEase(ShortcutExtensions.DOLocalMoveX(rightArrow, selectionBoxX + arrowsOffset, gameHUD.AnimationTime), Ease.InOutBounce)), TweenSettingsExtensions.SetEase(ShortcutExtensions.DOLocalMoveX(leftArrow, selectionBoxX - arrowsOffset, gameHUD.AnimationTime), Ease.InOutBounce));
		}

		/// <summary>
		/// Disables every tab button; EnableBottomBar turns all five back on, the selected one
		/// included.
		/// </summary>
		public void DisableBottomBar()
		{
			colonyButton.enabled = false;
			socialButton.enabled = false;
			heroesButton.enabled = false;
			shopButton.enabled = false;
			homeButton.enabled = false;
		}

		public void EnableBottomBar()
		{
			colonyButton.enabled = true;
			socialButton.enabled = true;
			heroesButton.enabled = true;
			shopButton.enabled = true;
			homeButton.enabled = true;
		}

		/// <summary>
		/// The first switch picks the button and, for Home, fires the tutorial signal. The second
		/// sets audio: Home plays the mothership music, ship track and both mothership loops.
		/// Colony plays the colony track, and Shop, Heroes and Social play the ship track; both of
		/// these groups stop the mothership loops. A tab outside these five leaves the button null.
		/// </summary>
		public void HandleTabChange(Ref<TabName> tabName)
		{
			Button newSelectedButton = null;
			switch (tabName.Value)
			{
			case TabName.Shop:
				newSelectedButton = shopButton;
				break;
			case TabName.Heroes:
				newSelectedButton = heroesButton;
				break;
			case TabName.Home:
				onSwitchToHomeTabSignal.Fire();
				newSelectedButton = homeButton;
				break;
			case TabName.Colony:
				newSelectedButton = colonyButton;
				break;
			case TabName.Social:
				newSelectedButton = socialButton;
				break;
			}
			switch (tabName.Value)
			{
			case TabName.Shop:
            case TabName.Heroes:
            case TabName.Social:
                    audioManager.PlayTrack(AudioList.ShipTrack);
                    audioManager.StopSound(AudioList.MothershipAmbienceLoop);
                    audioManager.StopSound(AudioList.MothershipEngineLoop);
                    break;
			case TabName.Home:
                    audioManager.PlayMusic(AudioList.MothershipLoop);
                    audioManager.PlayTrack(AudioList.ShipTrack);
                    audioManager.PlaySound(AudioList.MothershipAmbienceLoop);
                    audioManager.PlaySound(AudioList.MothershipEngineLoop);
                    break;
			case TabName.Colony:
                    audioManager.PlayTrack(AudioList.ColonyTrack);
                    audioManager.StopSound(AudioList.MothershipAmbienceLoop);
                    audioManager.StopSound(AudioList.MothershipEngineLoop);
                    break;
			}
			// Audio is switched before the selection and layout animation begin.
			SelectButton(newSelectedButton);
		}
	}
}
