/*
 * Shows the player's heroes from pooled items, with deck heroes in one container and the rest in a
 * collection container, and lets the player swap a collection hero into a deck slot. BuildView
 * spawns the items and subscribes to their events, Destroy unsubscribes and despawns them, and
 * Refresh runs both in that order. A click selects or deselects an item. OnUse starts assigning
 * mode and makes the deck items wobble, and the next click on a deck hero sends the swap.
 * OnActivated and OnDeactivated move a selected collection item into an overlay container, and
 * Update keeps it aligned with a placeholder left in its grid slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using DG.Tweening;

namespace BriroTia
{
    public class HeroesPanel : MonoBehaviour
    {

        [Inject]
        private GameDataModel gameDataModel;

        [Inject]
        private HeroModel heroModel;

        [Inject]
		private HeroInfoItem.Pool heroInfoItemPool;

		[Inject]
		private AssignHeroToDeckCommand assignHeroToDeckCommand;

		[Inject]
		private UISignal.DisplayMessageSignal displayMessageSignal;

        [Inject]
        private AudioManager audioManager;
        
		[SerializeField]
		private Transform heroesSelectedContainer;

		[SerializeField]
		private Transform heroesCollectionContainer;

		[SerializeField]
		private RagnaUIText HeroCollectionTitle;

		[SerializeField]
		private Transform activatedHeroContainer;

		[SerializeField]
		private Transform placeholderInfoItem;

		/// <summary>
		/// Item activated by the last click, or null. During assigning mode it is the hero being
		/// placed into the deck.
		/// </summary>
		private HeroInfoItem currentHeroInfoSelected;

		/// <summary>
		/// Keyed by user hero id and filled only from user heroes. Clicks are looked up here, and
		/// Destroy uses it to unsubscribe the handlers.
		/// </summary>
		private Dictionary<int, HeroInfoItem> heroInfoItemDict = new Dictionary<int, HeroInfoItem>();

		/// <summary>
		/// Every spawned item, including coming-soon ones, so that Destroy can return all of them
		/// to the pool.
		/// </summary>
		private List<HeroInfoItem> heroInfoItems = new List<HeroInfoItem>();

        /// <summary>
        /// Collection item currently moved into the overlay container. Update pins it to the
        /// placeholder each frame while it is set.
        /// </summary>
        private Transform selectedItem;

        /// <summary>
        /// While true, OnDeactivated leaves the item in the overlay container. It is reset after
        /// every deactivation.
        /// </summary>
        private bool heroAssigned;

        /// <summary>
        /// Set by OnUse. While true, a click on a deck hero swaps the selected hero into that slot.
        /// </summary>
        private bool isAssigningHero = false;



		/// <summary>
		/// Spawns one item per ordered user hero and then the coming-soon items, and updates the
		/// collection title. It expects Destroy to have emptied heroInfoItems first.
		/// </summary>
		private void BuildView()
		{
			IList<UserHeroVO> heroesList = heroModel.GetOrderedUserHeroes();

			int ownedHeroes = 0;
			// Counts deck heroes in list order so each deck button gets a distinct tag suffix
			// starting at 0.
			int cptHeroInDeck = 0;

			// Destroy still needs the old entries to unsubscribe, so the dictionary is emptied
			// here instead. This keeps Add below from meeting a key left over from the previous
			// build.
			heroInfoItemDict.Clear();
			foreach (UserHeroVO userHero in heroesList)
			{
				// Only heroes with Level above 0 count as owned for the title. Unowned heroes
				// still get an item.
				if(userHero.Level > 0)
				{
					ownedHeroes++;
				}

				HeroInfoItem heroItem = heroInfoItemPool.Spawn();
				
				// A DeckIndex of -1 means the hero is not in the deck.
				if(userHero.DeckIndex == -1)
				{
					heroItem.transform.SetParent(heroesCollectionContainer, false);
				}
				else
				{
                    heroItem.transform.SetParent(heroesSelectedContainer, false);

                    BriroTiaButton mainButton = heroItem.GetComponent<BriroTiaButton>();
					// For example, the third deck hero gets "MenuTeamHeroButton_2" and
					// "MenuTeamHeroInfoButton_2". The post-increment on the second format advances
					// the counter once per deck hero.
					mainButton.Tag = string.Format("MenuTeamHeroButton_{0}", cptHeroInDeck);

					BriroTiaButton infobutton = heroItem.InfoButton.GetComponent<BriroTiaButton>();
					infobutton.Tag = string.Format("MenuTeamHeroInfoButton_{0}", cptHeroInDeck++);
				}

                // Moving each item after those already placed makes the display order follow the
                // list order.
                heroItem.transform.SetAsLastSibling();

				heroItem.Init(userHero.Id, userHero);
				// These four subscriptions are undone in Destroy through heroInfoItemDict.
				heroItem.OnClickAction += OnClick;
                heroItem.OnUseAction += OnUse;
                heroItem.OnActivated += OnActivated;
                heroItem.OnDeactivated += OnDeactivated;
				heroItem.Refresh();
				heroInfoItemDict.Add(userHero.Id, heroItem);
				heroInfoItems.Add(heroItem);

			}

            // Coming-soon items get no handlers and no dictionary entry. They are tracked only in
            // heroInfoItems so they can be despawned.
            for(int i = 0; i < gameDataModel.GameConfigs.ComingSoonHeroesCount; ++i)
            {
                HeroInfoItem infoItem = heroInfoItemPool.Spawn();
                infoItem.InitAsComingSoon(i + 1);
                infoItem.transform.SetParent(heroesCollectionContainer, false);
                infoItem.transform.SetAsLastSibling();
                infoItem.Refresh();
                heroInfoItems.Add(infoItem);
            }

            // The layout rebuild is delayed by one frame through the coroutine below.
            StartCoroutine(RebuildOnNextFrame());

			// For example, 5 owned heroes out of 12, plus 3 coming soon, fill the localized format
			// with 5 and 15.
			HeroCollectionTitle.text = string.Format("RC_GENERAL_PANEL_115".ToLocalizedString(), ownedHeroes, heroesList.Count + gameDataModel.GameConfigs.ComingSoonHeroesCount);
        }

        IEnumerator RebuildOnNextFrame()
        {
            yield return null;
            LayoutRebuilder.MarkLayoutForRebuild((RectTransform)heroesCollectionContainer.transform);
        }

		/// <summary>
		/// Unsubscribes every real hero item, then stops tweens and despawns every spawned item.
		/// </summary>
		private void Destroy()
		{
			foreach(KeyValuePair<int, HeroInfoItem> heroItem in heroInfoItemDict)
			{
				heroItem.Value.OnClickAction -= OnClick;
                heroItem.Value.OnActivated -= OnActivated;
                heroItem.Value.OnDeactivated -= OnDeactivated;
                heroItem.Value.OnUseAction -= OnUse;
			}

			foreach(HeroInfoItem heroItem in heroInfoItems)
			{
				// DOKill(true) completes the endless wobble tween from OnUse before the rotation
				// is zeroed, so items go back to the pool upright.
				heroItem.transform.DOKill(true);
				heroItem.transform.localEulerAngles = Vector3.zero;

				heroInfoItemPool.Despawn(heroItem);
			}
			heroInfoItems.Clear();
		}

		/// <summary>
		/// Full rebuild, used after any change to deck membership.
		/// </summary>
		private void Refresh()
		{
			Destroy();
			BuildView();
		}

        /// <summary>
        /// Only a collection hero (DeckIndex -1) starts assigning mode. Ids of deck heroes and
        /// unknown ids do nothing.
        /// </summary>
        public void OnUse(int id)
        {
            HeroInfoItem heroInfoItem = null;
            if (heroInfoItemDict.TryGetValue(id, out heroInfoItem) && heroInfoItem.VO.DeckIndex == -1)
            {
                isAssigningHero = true;

                currentHeroInfoSelected.Desactivate();

                foreach (KeyValuePair<int, HeroInfoItem> heroItem in heroInfoItemDict)
                {
                    // Wobbles every deck item plus the chosen hero. Each starts at -2.5 degrees
                    // and swings to 5 degrees every 0.15 s, yoyo, without end until Destroy kills
                    // the tween.
                    if (heroItem.Value.VO.DeckIndex != -1 || heroItem.Value.VO.Id == id)
                    {
                        heroItem.Value.transform.localRotation = Quaternion.identity;
                        heroItem.Value.transform.localEulerAngles = new Vector3(0f, 0f, -2.5f);
                        heroItem.Value.transform.DOLocalRotate(new Vector3(0f, 0f, 5f), 0.15f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                    }
                }
            }
        }

        /// <summary>
        /// Leaves assigning mode, clears the selection and rebuilds so the wobble and any swapped
        /// positions are reset.
        /// </summary>
        private void StopAssigningHero()
        {
            isAssigningHero = false;
            currentHeroInfoSelected = null;

            Refresh();
        }

        /// <summary>
        /// Handles a click on a hero item. The branch depends on ownership, assigning mode and the
        /// current selection, and any click made in assigning mode ends that mode.
        /// </summary>
        public void OnClick(int id)
        {
            HeroInfoItem heroInfoItem = null;
            if (heroInfoItemDict.TryGetValue(id, out heroInfoItem))
            {
                // Level 0 means the hero is not owned. That case is handled by the else branch at
                // the end.
                if(heroInfoItem.VO.Level != 0)
                {
                    if (isAssigningHero)
                    {
                        // In assigning mode only a deck hero completes the swap. Clicks elsewhere
                        // fall through to StopAssigningHero below.
                        if(heroInfoItem.VO.DeckIndex != -1)
                        {
                            UserHeroVO heroInDeck = heroInfoItem.VO;
                            UserHeroVO heroToSwitch = currentHeroInfoSelected.VO;

                            // Sends the selected hero id and the target slot. The local VOs are
                            // swapped right away, and the refresh rebuilds the layout from them.
                            assignHeroToDeckCommand.Fire(new AssignHeroToDeckServiceRequestVO(heroToSwitch.Id, heroInDeck.DeckIndex));

                            heroToSwitch.DeckIndex = heroInDeck.DeckIndex;
                            heroInDeck.DeckIndex = -1;

                            currentHeroInfoSelected.Desactivate();
                            audioManager.PlaySound(AudioList.HeroSwitch);
                            Refresh();
                        }
                    }
                    else if (currentHeroInfoSelected != null && currentHeroInfoSelected.Id == id)
                    {
                        currentHeroInfoSelected.Desactivate();
                        currentHeroInfoSelected = null;
                    }
                    else
                    {
                        if (currentHeroInfoSelected != null)
                        {
                            currentHeroInfoSelected.Desactivate();
                        }

                        currentHeroInfoSelected = heroInfoItem;
                        currentHeroInfoSelected.Activate();
                        audioManager.PlaySound(AudioList.HeroTabSelect);
                    }
                }
                else
                {
                    // The message for an unowned hero depends on its tokens. With tokens it shows
                    // one alert; without tokens the alert names the hero's minimum league.
                    if(heroInfoItem.VO.Tokens > 0)
                    {
                        displayMessageSignal.Fire("RC_NEGATIVE_ALERT_051".ToLocalizedString(), MessageType.Negative);
                    }
                    else
                    {
                        displayMessageSignal.Fire(string.Format("RC_NEGATIVE_ALERT_046".ToLocalizedString(), gameDataModel.LeagueModel.Get(heroInfoItem.VO.HeroVO.MinLeagueId).DisplayName.ToLocalizedString()), MessageType.Negative);
                    }

                    if (currentHeroInfoSelected != null)
                    {
                        currentHeroInfoSelected.Desactivate();
                        currentHeroInfoSelected = null;
                    }
                }
            }
            else if (currentHeroInfoSelected != null)
            {
                currentHeroInfoSelected.Desactivate();
                currentHeroInfoSelected = null;
            }

            // This also runs after a swap, which has already refreshed, so the view is rebuilt a
            // second time.
            if (isAssigningHero)
            {
                StopAssigningHero();
            }
        }

        /// <summary>
        /// Any tab change cancels assigning mode and the selection. The panel is then shown and
        /// built only for the Heroes tab; otherwise it is torn down.
        /// </summary>
        public void OnSelectTab(Ref<TabName> index)
        {
            if(isAssigningHero)
            {
                StopAssigningHero();
            }

            if (currentHeroInfoSelected != null)
            {
                currentHeroInfoSelected.Desactivate();
                currentHeroInfoSelected = null;
            }

            bool isActive = (TabName)index == TabName.Heroes;
            gameObject.SetActive(isActive);
            if (isActive)
            {
                BuildView();
            }
            else
            {
                Destroy();
            }
        }

        /// <summary>
        /// Only collection items are moved. The placeholder takes the item's sibling slot so the
        /// collection grid keeps the gap while the item sits in the overlay container.
        /// </summary>
        private void OnActivated(Transform itemTransform, bool inDeck)
        {
            if (!inDeck)
            {
                placeholderInfoItem.SetParent(heroesCollectionContainer);
                placeholderInfoItem.SetSiblingIndex(itemTransform.GetSiblingIndex());

                itemTransform.SetParent(activatedHeroContainer);

                selectedItem = itemTransform;
                placeholderInfoItem.transform.position = selectedItem.transform.position;
            }
        }

        /// <summary>
        /// Returns a collection item from the overlay container to the placeholder's slot and moves
        /// the placeholder back to the overlay. This happens only if the item is still in the
        /// overlay and heroAssigned is false.
        /// </summary>
        private void OnDeactivated(Transform itemTransform, bool inDeck)
        {
            if (!inDeck)
            {
                if(itemTransform.parent == activatedHeroContainer && !heroAssigned)
                {
                    itemTransform.SetParent(heroesCollectionContainer);
                    itemTransform.SetSiblingIndex(placeholderInfoItem.GetSiblingIndex());

                    itemTransform.transform.position = placeholderInfoItem.transform.position;
                    placeholderInfoItem.SetParent(activatedHeroContainer);
                    placeholderInfoItem.transform.position = selectedItem.transform.position;
                    placeholderInfoItem.localScale = Vector3.one;
                }
            }

            selectedItem = null;
            heroAssigned = false;
        }

        /// <summary>
        /// Keeps the lifted item on top of its placeholder in case the collection layout moves the
        /// placeholder.
        /// </summary>
        void Update()
        {
            if(selectedItem != null)
            {
                selectedItem.transform.position = placeholderInfoItem.transform.position;
            }
        }
    }
}
