/*
 * Stores the static hero definitions and keeps one UserHeroVO per hero for the player's progress.
 * InitUserHeroes creates those entries once GameDataModel has added every hero. UpdateUserHeroes
 * then copies server values onto them, queues heroes that go from level 0 to 1, refreshes
 * hasNewHero and fires the achievement signal. Deck and hero-list sorting share one comparer.
 */
using System;
using System.Collections.Generic;
using Zenject;

namespace BriroTia {
    public class HeroModel : DataModel<HeroVO> {

        public UniRx.ReactiveProperty<bool> hasNewHero { get; private set; }
        public bool IsInitialized { get; set; }

        /// <summary>
        /// Keyed by hero Id; entries come only from InitUserHeroes, so updates for other Ids are
        /// dropped.
        /// </summary>
        private Dictionary<int, UserHeroVO> userHeroesDictionary;
        /// <summary>
        /// Filled by UpdateUserHeroes and drained one hero per call by CheckHasJustUnlockedHeroes,
        /// which returns null once it is empty.
        /// </summary>
        private Queue<HeroVO> unlockedHeroesList;

       
        [Inject] private TutorialManager tutorialManager;

        [Inject] private ModelSignal.UpdateReachAchivement UpdateReachAchivementTrigger;
        public HeroModel() {
            IsInitialized = false;
            userHeroesDictionary = new Dictionary<int, UserHeroVO>();
            hasNewHero = new UniRx.ReactiveProperty<bool>();
            unlockedHeroesList = new Queue<HeroVO>();
        }

        public void InitUserHeroes() {
            // Cleared first so a second call rebuilds the entries instead of Dictionary.Add
            // throwing on an existing key.
            userHeroesDictionary.Clear();
            foreach (KeyValuePair<int, HeroVO> kvp in valueObjects) {
                UserHeroVO heroVO = new UserHeroVO(kvp.Key, 0, 0,-1, false,false,0,0);
                heroVO.HeroVO = kvp.Value;
                userHeroesDictionary.Add(kvp.Key, heroVO);
            }
        }

        public HeroVO CheckHasJustUnlockedHeroes() {
            if (unlockedHeroesList.Count > 0) {
                return unlockedHeroesList.Dequeue();
            }
            else {
                return null;
            }
        }

        private void UpdateHasNewHeroes() {
            bool newHeroes = false;

            foreach (var userHero in userHeroesDictionary) {
                if (userHero.Value.IsNew) {
                    newHeroes = true;
                    break;
                }
            }
            hasNewHero.Value = newHeroes;
        }

        public void UpdateUserHeroes(IList<UserHeroVO> heroes) {
            foreach (var hero in heroes) {
                UserHeroVO myHero = null;
                userHeroesDictionary.TryGetValue(hero.Id, out myHero);

                if (myHero != null) {
                    // IsInitialized is false during the first update, so heroes already owned at
                    // load are not queued; nor is a hero reaching level 1 while a tutorial is
                    // running.
                    if(IsInitialized && myHero.Level == 0 && hero.Level == 1 && !tutorialManager.IsTutorialInProgress()) {
                        unlockedHeroesList.Enqueue(myHero.HeroVO);
                    }

                    myHero.IsNew = hero.IsNew;
                    myHero.Level = hero.Level;
                    myHero.Tokens = hero.Tokens;
                    myHero.DeckIndex = hero.DeckIndex;
                    myHero.IsJustUnlocked = hero.IsJustUnlocked;
                    myHero.IsNewReactive.Value = hero.IsNew;
                    myHero.StoneId = hero.StoneId;
                    myHero.ActiveStoneEndTime = hero.ActiveStoneEndTime;

                    // Set after every copy so observers of this hero know to refresh.
                    myHero.DataChanged.Value = true;
                }
            }

            // Set after the loop so only later updates can queue unlocks.
            IsInitialized = true;
            UpdateHasNewHeroes();
            UpdateReachAchivementTrigger.Fire();
        }

        /// <summary>
        /// Get all the user heroes in the deck 
        /// </summary>
        public IList<UserHeroVO> GetHeroesFromDeck() {
            var orderedList = new List<UserHeroVO>();
            foreach (var userHero in userHeroesDictionary) {
                // DeckIndex -1 means the hero is not in the deck; the comparer then orders deck
                // heroes by index.
                if(userHero.Value.DeckIndex != -1) {
                    orderedList.Add(userHero.Value);
                }
            }

            IComparer<UserHeroVO> comparer = new UserHeroVOOrderingClass();
            orderedList.Sort(comparer);
            return orderedList;
        }

        public int GetUnlockedHeroesAmount() {
            int unlockedHeroesAmount = 0;
            foreach (var userHero in userHeroesDictionary) {
                if (userHero.Value.Level > 0) {
                    unlockedHeroesAmount++;
                }
            }
            return unlockedHeroesAmount;
        }

        public UserHeroVO GetUserHeroVO(int id) {
            UserHeroVO vo = null;
            userHeroesDictionary.TryGetValue(id, out vo);
            return vo;
        }

        public bool IsHeroLevelable() {
            foreach (var pair in userHeroesDictionary) {
                // True as soon as any hero's Tokens reach its TokenUpgradePrice.
                if (pair.Value.Tokens >= pair.Value.TokenUpgradePrice) {
                    return true;
                }
            }

            return false;
        }

        public IList<UserHeroVO> GetOrderedUserHeroes() {
            var orderedList = new List<UserHeroVO>(userHeroesDictionary.Values);

            IComparer<UserHeroVO> comparer = new UserHeroVOOrderingClass();
            orderedList.Sort(comparer);
            return orderedList;
        }

        public class UserHeroVOOrderingClass : IComparer<UserHeroVO> {
            public int Compare(UserHeroVO x, UserHeroVO y) {
                if (x == y)
                    return 0;

                // Both in the deck: lower index first. Only one in the deck: it comes first. Then
                // unlocked (Level above 0) before locked, lower MinLeagueId, lower rarity value,
                // and finally the localized name. Deck indices 2 and 0 put the index-0 hero first;
                // two heroes outside the deck at levels 3 and 0 put the level-3 hero first.
                if(x.DeckIndex > -1 && y.DeckIndex > -1) {
                    return x.DeckIndex > y.DeckIndex ? 1 : -1;
                } else if ( x.DeckIndex > -1 || y.DeckIndex > -1) {
                    return x.DeckIndex > -1 ? -1 : 1;
                }

                var xIsLocked = x.Level == 0;
                var yIsLocked = y.Level == 0;

                if (!xIsLocked && yIsLocked)
                    return -1;

                if (xIsLocked && !yIsLocked)
                    return 1;

                if (x.HeroVO.MinLeagueId > y.HeroVO.MinLeagueId) {
                    return 1;
                }

                if (x.HeroVO.MinLeagueId < y.HeroVO.MinLeagueId) {
                    return -1;
                }

                var xRarity = (int)x.HeroVO.Rarity;
                var yRarity = (int)y.HeroVO.Rarity;
                if (xRarity > yRarity)
                    return 1;
                if (xRarity < yRarity)
                    return -1;

                return x.HeroVO.Name.ToLocalizedString().CompareTo(y.HeroVO.Name.ToLocalizedString());
            }
        }
    }
}
