/*
 * Fills one scroller cell that describes a league: its name, number, environment location and
 * planet, entry trophy count, league and planet images, and a grid of hero tiles. Init takes the
 * tiles from a shared HeroUnlockItem pool and records each one in heroUnlockItemList. Recycle
 * detaches them all and returns them to the pool, so each Init should be paired with a Recycle
 * before the cell is filled again. ShowLeagueInfo reads the stored VO to request the league's
 * details and to raise the league info signal.
 */
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
    public class LeagueInfoItem : EnhancedScrollerCellView
    {
        private LeagueInfoVO vo;

        /// <summary>
        /// Capacity of the top row; every tile after the fourth goes to the bottom row.
        /// </summary>
        private const           int           MAX_HERO_UNLOCK_BY_CONTAINER = 4;
        /// <summary>
        /// Every tile spawned by Init, kept so that Recycle can give each one back to the pool.
        /// </summary>
        private List<HeroUnlockItem> heroUnlockItemList = new List<HeroUnlockItem>();

        [Inject] PlayerModel                  playerModel;
        [Inject] GameDataModel                gameDataModel;
        [Inject] HeroUnlockItem.Pool          heroUnlockItemPool;
        [Inject] UISignal.HidePopupSignal     hidePopupSignal;
        [Inject] GlobalResourcesManager       globalResourcesManager;
        [Inject] UISignal.ShowLeagueInfo showLeagueInfo;
        [Inject] GetLeagueDetailsCommand      getLeagueDetailsCommand;

        [SerializeField] private RagnaUIText locationNameLabel;
        [SerializeField] private RagnaUIText PlanetNameLabel;
        [SerializeField] private RagnaUIText leagueNameLabel;
        [SerializeField] private RagnaUIText trophiesNumber;
        [SerializeField] private RagnaUIText leagueNumberLabel;

        [SerializeField] private RawImage     leagueImage;
        [SerializeField] private RawImage              planetImage;

        [SerializeField] private HorizontalLayoutGroup horizontalLayoutGroupTop;
        [SerializeField] private HorizontalLayoutGroup horizontalLayoutGroupBottom;

        [SerializeField] Sprite[] rarityBoxes;

        public LeagueInfoVO Vo
        {
            get
            {
                return vo;
            }
        }

        public void Init(LeagueInfoVO leagueInfoVO)
        {
            vo = leagueInfoVO;
            
            var environment = gameDataModel.EnvironmentModel.Get(leagueInfoVO.League.EnvironmentId);
            
            leagueNameLabel.text = leagueInfoVO.League.DisplayName.ToLocalizedString();
            // The number shown is one less than the league Id, so league Id 1 is labelled 0.
            leagueNumberLabel.text = (leagueInfoVO.League.Id - 1).ToString();
            locationNameLabel.text = environment.Location.ToLocalizedString();
            PlanetNameLabel.text = environment.Name.ToLocalizedString();
            
            // The entry threshold is the previous league's PromotedThreshold. League Id 3 shows
            // league 2's value, and league Id 1 has no previous league, so it shows 0.
            var minTrophies = 0;
            var previousLeagueId = leagueInfoVO.League.Id - 1;
            LeagueVO previousLeague = null;
            if (previousLeagueId > 0)
            {
                previousLeague = gameDataModel.LeagueModel.Get(previousLeagueId);
                minTrophies = previousLeague.PromotedThreshold;
            }

            trophiesNumber.text = minTrophies.ToSignedString();
            
            leagueImage.texture = globalResourcesManager.GetResourceById<Texture2D>(leagueInfoVO.League.IconId);
            planetImage.texture = globalResourcesManager.GetResourceById<Texture2D>(environment.IllustrationId);
           
            // Both loops share index, so the top row holds the first four tiles counting heroes
            // and coming soon heroes together. With 3 heroes and 2 coming soon, the three heroes
            // and one coming soon tile go on top, and the last tile goes below.
            int index = 0;
            foreach (var hero in leagueInfoVO.HeroList)
            {
                var heroUnlockItem = CreateNewUnlockItem(hero);
        
                if (index < MAX_HERO_UNLOCK_BY_CONTAINER)
                {
                    heroUnlockItem.transform.SetParent(horizontalLayoutGroupTop.transform, false);
                    index += 1;
                }
                else
                {
                    heroUnlockItem.transform.SetParent(horizontalLayoutGroupBottom.transform, false);
                }
            }
        
            // Create coming soon heroes  
            foreach (var heroId in leagueInfoVO.League.ComingSoonHeroes)
            {
                // Coming soon tiles load a hidden profile texture by name from the heroesprofile
                // group and always use rarityBoxes[4], so that array needs at least five entries.
                var heroUnlockItem = heroUnlockItemPool.Spawn();
                var heroIcon = globalResourcesManager.GetResourceByName<Texture>("button_hero-hidden_profile_" + heroId, "heroesprofile");
        
                heroUnlockItem.Init(heroIcon, rarityBoxes[4], 194, 242);
                heroUnlockItemList.Add(heroUnlockItem);
                
                if (index < MAX_HERO_UNLOCK_BY_CONTAINER)
                {
                    heroUnlockItem.transform.SetParent(horizontalLayoutGroupTop.transform, false);
                    index += 1;
                }
                else
                {
                    heroUnlockItem.transform.SetParent(horizontalLayoutGroupBottom.transform, false);
                }
            }
        }

        public void Recycle()
        {
            // Clears the VO and writes placeholder text. ShowLeagueInfo then needs a fresh Init,
            // because it reads Vo.League.
            vo = null;

            PlanetNameLabel.text = "???";
            trophiesNumber.text = "RECYCLED";

            foreach (var heroUnlockItem in heroUnlockItemList)
            {
                // Each tile is unparented from its row before it is despawned, and the list is
                // then emptied so the next Init starts with no tiles.
                heroUnlockItem.transform.SetParent(null, false);
                heroUnlockItemPool.Despawn(heroUnlockItem);
            }

            heroUnlockItemList.Clear();
        }

        public void ShowLeagueInfo()
        {
            // Fires the details request for this league's Id, then the signal that shows the
            // league info for the league itself.
            getLeagueDetailsCommand.Fire(new GetLeagueDetailsRequestVO(Vo.League.Id));
            showLeagueInfo.Fire(Vo.League);
        }
        
        private HeroUnlockItem CreateNewUnlockItem(HeroVO hero)
        {
            var heroUnlockItem = heroUnlockItemPool.Spawn();
            var heroIcon = globalResourcesManager.GetResourceById<Texture2D>(hero.IconId);
            // The rarity box is the rarity's numeric value minus one, so a rarity whose value is 1
            // uses rarityBoxes[0].
            heroUnlockItem.Init(heroIcon, rarityBoxes[(int) hero.Rarity - 1], 194, 242);
            heroUnlockItemList.Add(heroUnlockItem);
        
            return heroUnlockItem;
        }
        
        /// <summary>
        /// Zenject factory that produces scroller cell views.
        /// </summary>
        public class Factory : Zenject.Factory<EnhancedScrollerCellView>
        {
        }
    }

}
