using UnityEngine;
using Zenject;

namespace BriroTia
{
    // Glue of the Game scene: remembers the active tab, moves to the neighbouring tab on a swipe and,
    // once the colony map is ready, ends the battle mode and shows what the player must see on arriving (season end, last week's standings, new standings, unlocked heroes, daily reward).
    public class GameSceneMediator : MonoBehaviour
    {
        [Inject] private GameManager gameManager;
        [Inject] private GameHudMediator gameHudMediator;
        [Inject] private TutorialManager tutorialManager;
        [Inject] private PlayerModel playerModel;
        [Inject] private ServerModel serverModel;
        [Inject] private MapModel mapModel;
        [Inject] private UISignal.SelectTabSignal selectTabSignalTrigger;
        [Inject] private UISignal.ShowNewStandingSignal showNewStandingSignalTrigger;
        [Inject] private PlayEndSeasonSequenceCommand playEndSeasonSequenceCommand;
        [Inject] private GetNewStandingsCommand getNewStandingsCommand;
        [Inject] private ShowDailyRewardPanelCommand showDailyRewardPanelCommand;
        [Inject] private GetLastWeekLeaderboardCommand getLastWeekLeaderboardCommand;
        [Inject] private ShowLastWeekLeaderboardPanelCommand showLastWeekLeaderboardPanelCommand;
        [Inject] private HeroModel heroModel;
        [Inject] private ShowHeroUnlockedFullscreenCommand showHeroUnlockedFullscreenCommand;
        [Inject] private BattleModel battleModel;
        [Inject] private ServerSignal.ProcessPendingServerMessagesSignal processPendingServerMessagesSignal;

        public void OnMapReady()
        {
            if (battleModel.IsActive)
            {
                // back from a battle: the server messages held during it apply now
                battleModel.IsActive = false;
                processPendingServerMessagesSignal.Fire();
            }
            if (playerModel.UserStatus == UserStatus.InFTUE || tutorialManager.IsTutorialInProgress())
            {
                return;
            }
            if (mapModel.EndCycle)
            {
                playEndSeasonSequenceCommand.Fire();
            }
            else if (playerModel.PendingLeagueReward >= 0)
            {
                // the season has ended: last week's standings, then its reward (LastWeekLeaderboardPanelContent.Next)
                getLastWeekLeaderboardCommand.Fire(new LeaderboardRequestVO(playerModel.PreviousLeague));
                showLastWeekLeaderboardPanelCommand.Fire();
            }
            else if (gameManager.MustShowNewStandingsPopup)
            {
                showNewStandingSignalTrigger.Fire();
            }
            else if (heroModel.CheckHasJustUnlockedHeroes() is HeroVO unlockedHero)
            {
                // the next ones follow as each is closed (HeroUnlockFullscreenContent.Close)
                showHeroUnlockedFullscreenCommand.Fire(unlockedHero);
            }
            else if (playerModel.NextDailyRewardAvailableTime <= serverModel.UTCTime.Value)
            {
                showDailyRewardPanelCommand.Fire();
            }
        }

        public void OnShowNewStanding()
        {
            gameManager.MustShowNewStandingsPopup = false;
            getNewStandingsCommand.Fire(new LeaderboardRequestVO(playerModel.CurrentLeague));
        }

        public void OnTabSwitched(Ref<bool> toRight)
        {
            if (gameHudMediator.IsTabSwitchLocked)
            {
                return;
            }
            int tab = (int)gameManager.LastActiveTab + (toRight ? 1 : -1);
            if (tab >= (int)TabName.Shop && tab <= (int)TabName.Social)
            {
                selectTabSignalTrigger.Fire((TabName)tab);
            }
        }

        public void OnSelectTab(Ref<TabName> tabName)
        {
            gameManager.LastActiveTab = tabName;
        }
    }
}
