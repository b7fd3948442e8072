/*
 * Fullscreen list of leagues, each paired with the heroes whose minimum league matches it. The
 * list is shown in an EnhancedScroller that pulls its cells from this class as its delegate.
 * OnActivated rebuilds the league data, subscribes to the ShowLeagueInfo signal and reloads the
 * scroller. OnDeactivated unsubscribes and hides the cells, so the subscription lasts only while
 * the popup is active. Firing the signal opens the detail panel for the chosen league.
 */
namespace BriroTia
{
    using System.Collections.Generic;
    using EnhancedUI.EnhancedScroller;
    using UnityEngine;
    using Zenject;

    public class PlanetListFullscreenContent : BasePopupContent, IEnhancedScrollerDelegate
    {
        [Inject]
        private GameDataModel gameDataModel;
        [Inject]
        private HeroModel heroModel;
        [Inject]
        private LeagueInfoItem.Factory factory;
        [Inject]
        private UISignal.ShowLeagueInfo showLeagueInfo;
        [Inject]
        private UISignal.HidePopupSignal hidePopupSignal;

        [SerializeField]
        private EnhancedScroller scroller;
        [SerializeField]
        private LeagueInfoPanelContent leagueInfoPanel;

        private readonly List<LeagueInfoVO> leagues = new List<LeagueInfoVO>();

        public override Popup Type
        {
            get
            {
                return Popup.Fullscreen;
            }
        }

        public override void OnActivated()
        {
            base.OnActivated();
            // The detail panel starts hidden on each activation and opens only when
            // OnShowLeagueInfo runs.
            leagueInfoPanel.gameObject.SetActive(false);
            // Paired with the removal in OnDeactivated; without it, repeated activations would add
            // the handler again and open the panel more than once per signal.
            showLeagueInfo += OnShowLeagueInfo;
            // Clearing before the rebuild prevents duplicate entries when the popup is
            // reactivated.
            leagues.Clear();
            foreach (LeagueVO league in gameDataModel.LeagueModel.GetOrdered())
            {
                List<HeroVO> heroes = new List<HeroVO>();
                // Every hero is checked against every league, so the work grows with leagues times
                // heroes. A hero is listed only under the league whose Id equals its MinLeagueId;
                // a hero with no matching league appears nowhere.
                foreach (HeroVO hero in heroModel.Get())
                {
                    if (hero.MinLeagueId == league.Id)
                    {
                        heroes.Add(hero);
                    }
                }
                leagues.Add(new LeagueInfoVO(league.Id, heroes, league));
            }
            // The delegate must be set before ReloadData, which asks it for the cell count and the
            // cell views.
            scroller.Delegate = this;
            scroller.ReloadData();
        }

        public override void OnDeactivated()
        {
            base.OnDeactivated();
            showLeagueInfo -= OnShowLeagueInfo;
            scroller.HideCells();
        }

        public void Close()
        {
            hidePopupSignal.Fire(Popup.Fullscreen);
        }

        private void OnShowLeagueInfo(LeagueVO league)
        {
            leagueInfoPanel.gameObject.SetActive(true);
            leagueInfoPanel.Init(league);
        }

        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            return leagues.Count;
        }

        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            // Every cell gets the same size, 600, however many heroes it lists.
            return 600;
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            LeagueInfoItem cellView = scroller.GetCellView(factory) as LeagueInfoItem;
            // Recycle runs before Init, so a reused cell is reset before it is filled with the
            // league at this data index.
            cellView.Recycle();
            cellView.Init(leagues[dataIndex]);
            return cellView;
        }
    }
}
