/*
 * Defines the data shown on the battle result screen and the signal that delivers it together with
 * a battle type. BattleResultPopupInfoVO is a plain holder whose constructor copies each argument
 * into the matching public field. Its parameter order differs from the field order: battle mode
 * comes first.
 */
namespace BriroTia
{
	using System.Collections.Generic;
	using Zenject;

	public class BattleResultPopupInfoVO
	{
		public bool isVictory;
		public ResourcesVO loot;
		public int trophies;
		public int nbStars;
		public float percentageDestroyed;
		public IList<CrateOpeningVO> crates;
		public IList<RewardVO> rewards;
		public int xpReward;
		public bool IsMaxRewards;
		public int RewardHeroId;
		public int RewardTokenAmount;
		public BattleMode BattleMode;

		public BattleResultPopupInfoVO(BattleMode battleMode, bool isVictory, ResourcesVO loot, int trophies, int nbStars, float percentageDestroyed, IList<CrateOpeningVO> crates, IList<RewardVO> rewards, int xpReward, bool isMaxRewards, int rewardHeroId, int rewardTokenAmount)
		{
			BattleMode = battleMode;
			this.isVictory = isVictory;
			this.loot = loot;
			this.trophies = trophies;
			this.nbStars = nbStars;
			this.percentageDestroyed = percentageDestroyed;
			this.crates = crates;
			this.rewards = rewards;
			this.xpReward = xpReward;
			IsMaxRewards = isMaxRewards;
			RewardHeroId = rewardHeroId;
			RewardTokenAmount = rewardTokenAmount;
		}
	}

	/// <summary>
	/// Signal pairing the result data with the battle type wrapped in a Ref.
	/// </summary>
	public class ShowBattleResultPopupCommand : Signal<ShowBattleResultPopupCommand, BattleResultPopupInfoVO, Ref<BattleType>> { }
}
