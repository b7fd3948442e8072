/*
 * Scroller cell for a league leaderboard. It shows either a player row or, for negative positions,
 * a separator with the promotion (-1) or demotion (any other negative) trophy threshold. Player
 * rows show position, name, level and trophies. They also show a crate icon for ranks with a crate
 * reward, otherwise a marker of whether the trophies reach the promotion threshold, plus a
 * background color that singles out the local player.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using EnhancedUI.EnhancedScroller;

namespace BriroTia
{
    public class LeaderBoardPlayerListItem : EnhancedScrollerCellView
    {
        [Inject] public GlobalResourcesManager globalResourcesManager;
	    [Inject] public PlayerModel playerModel;

        [Inject] GameDataModel gameDataModel;

        [SerializeField] Transform informationsLeaderboard;
        [SerializeField] Transform promotionLeaderboard;
        [SerializeField] Transform demotionLeaderboard;

		[SerializeField] Image numberNotPromotedIcon;
        [SerializeField] Image numberPromotedIcon;
	    
        [SerializeField] RagnaUIText nbTrophiesPromotedThreshold;
        [SerializeField] RagnaUIText nbTrophiesDemotedThreshold;

        [SerializeField] RagnaUIText positionLabel;
        [SerializeField] RawImage crateIcon;
        [SerializeField] RagnaUIText levelLabel;
        [SerializeField] RagnaUIText playerNameLabel;
        [SerializeField] RagnaUIText trophiesLabel;

        [SerializeField] Image backgroundImage;
        [SerializeField] Color[] backgroundSpritesColor;
	    
        /// <summary>
        /// Assigned only by player rows; separator rows keep whatever entry the cell held before.
        /// </summary>
        LeaderboardEntryVO vo;
        int currentIcon;

        public LeaderboardEntryVO Vo
        {
            get { return vo; }
        }

        public void Init(LeaderboardEntryVO entryVO, LeagueVO leagueVO, PromotionStatus status)
        {
            // Negative positions are separator rows, not players.
            if (entryVO.Position < 0)
            {
                informationsLeaderboard.gameObject.SetActive(false);

                if (entryVO.Position == -1)
                {
                    demotionLeaderboard.gameObject.SetActive(false);
                    promotionLeaderboard.gameObject.SetActive(true);
                    nbTrophiesPromotedThreshold.text = leagueVO.PromotedThreshold.ToSignedString();
                }
                else
                {
                    promotionLeaderboard.gameObject.SetActive(false);
                    demotionLeaderboard.gameObject.SetActive(true);
                    // The promotion threshold goes through ToSignedString, while the demotion one
                    // is the raw value prefixed with "- ".
                    nbTrophiesDemotedThreshold.text = "- " + leagueVO.DemotedThreshold;
                }

                return;
            }

            vo = entryVO;
            
            promotionLeaderboard.gameObject.SetActive(false);
            demotionLeaderboard.gameObject.SetActive(false);
            informationsLeaderboard.gameObject.SetActive(true);

            positionLabel.text = entryVO.Position + ".";
            playerNameLabel.text = entryVO.UserName.ToString();
            // Negative trophy counts are displayed as 0.
            trophiesLabel.text = Math.Max(0, entryVO.Trophies).ToFormattedPrice();
	        levelLabel.text = entryVO.Level.ToString();

            if (currentIcon != leagueVO.IconId)
            {
                currentIcon = leagueVO.IconId;
            }
	        

			numberPromotedIcon.gameObject.SetActive(false);
	        numberNotPromotedIcon.gameObject.SetActive(false);

			// The crate icon and both markers are hidden first because the scroller reuses cells,
			// and the branches below turn one of them back on.
			crateIcon.gameObject.SetActive(false);

            // RankCrateRewards is indexed from rank 1, e.g. position 2 with three rewards uses
            // entry 1; ranks beyond the list get the promoted or not-promoted marker instead.
            if (entryVO.Position > 0 && entryVO.Position <= leagueVO.RankCrateRewards.Count)
            {
                var crate = gameDataModel.CrateModel.Get(leagueVO.RankCrateRewards[entryVO.Position - 1]);
                crateIcon.texture =  globalResourcesManager.GetResourceById<Texture>(crate.IconId);
                crateIcon.gameObject.SetActive(true);
            }  
            else 
            {
                numberPromotedIcon.gameObject.SetActive(entryVO.Trophies >= leagueVO.PromotedThreshold);
                numberNotPromotedIcon.gameObject.SetActive(entryVO.Trophies < leagueVO.PromotedThreshold);
            }

            // Color 1 marks the local player's row and color 0 everyone else, decided by comparing
            // user ids.
            backgroundImage.color = backgroundSpritesColor[IsPlayer() ? 1 : 0];

        }

        public bool IsPlayer()
        {
            return vo.UserId == playerModel.UserId;
        }
    
        public class Factory : Factory<EnhancedScrollerCellView>
        { }
    }
    
}
