/*
 * Shows a battle popup for either an operation or a campaign mission. Each Init overload fills the
 * reward labels, star icons, environment name, location and art, and the description label for its
 * mode. It also records the map id and BattleMode. OnStartBattle copies these into BattleModel and
 * fires the scene load, so an Init call has to come first. Most dependencies arrive through the
 * injected Constructor method, and HeroModel through field injection.
 */
using UnityEngine;

using Zenject;

using UnityEngine.UI;

namespace BriroTia
{
	public class PVEMissionPanelContent : BasePopupContent
	{
		BattleModel battleModel;
		GameDataModel gameDataModel;
		LoadBattleSceneCommand loadBattleSceneCommand;
    [Inject]
    HeroModel heroModel;
    
    [SerializeField]
		RagnaUIText SC1LootLabel = null;
		[SerializeField]
		RagnaUIText SC2LootLabel = null;
		[SerializeField]
		RagnaUIText HCLootLabel = null;
    [SerializeField]
    RagnaUIText TokenAmountLabel = null;

    [SerializeField]
		Image[] stars = null;
		[SerializeField]
		Sprite[] starsSprites = null;

		[SerializeField]
		RagnaUIText nameLabel = null;
		[SerializeField]
		RagnaUIText locationLabel = null;
		[SerializeField]
		RagnaUIText pveDescLabel = null;
		[SerializeField]
		RagnaUIText pvoDescLabel = null;

		[SerializeField]
		RawImage illustration = null;

    [SerializeField]
    RawImage heroRewardIcon = null;

    [SerializeField]
    GameObject hcRewardGroup;
    [SerializeField]
    GameObject tokenRewardGroup;

		/// <summary>
		/// Set by Init and read by OnStartBattle.
		/// </summary>
		BattleMode battleMode;
		int pveMapId;

		GlobalResourcesManager globalResourcesManager;

		public override Popup Type { get { return Popup.Panel; } }

		/// <summary>
		/// Zenject calls this injection method to supply the models, the resource manager and the
		/// load command.
		/// </summary>
		[Inject]
		void Constructor(GlobalResourcesManager globalResourcesManager,BattleModel battleModel, GameDataModel gameDataModel, LoadBattleSceneCommand loadBattleSceneCommand)
		{
			this.battleModel = battleModel;
			this.gameDataModel = gameDataModel;
			this.loadBattleSceneCommand = loadBattleSceneCommand;
			this.globalResourcesManager = globalResourcesManager;
		}

		public void Init(OperationVO vo)
		{
			pveMapId = vo.PVEMapId;
			battleMode = BattleMode.Operation;

			// A completed operation shows 0 for all three rewards instead of the configured
			// amounts.
			SC1LootLabel.text = vo.IsCompleted ? 0.ToFormattedPrice() : vo.Reward.Get(ResourceType.Soft1).ToFormattedPrice();
			SC2LootLabel.text = vo.IsCompleted ? 0.ToFormattedPrice() : vo.Reward.Get(ResourceType.Soft2).ToFormattedPrice();
			HCLootLabel.text = vo.IsCompleted ? 0.ToFormattedPrice() : vo.Reward.Get(ResourceType.Premium).ToFormattedPrice();
      hcRewardGroup.SetActive(true);

			// Star i is lit when vo.Stars > i: with 2 stars and 3 images, the first two are lit.
			// Operations light with sprite 2 and use sprite 1 for unlit stars.
			for (var i = 0; i < stars.Length; i++)
			{
				stars[i].sprite = vo.Stars > i ? starsSprites[2] : starsSprites[1];
			}

			EnvironmentVO environment = gameDataModel.EnvironmentModel.Get(vo.EnvironmentId);
			nameLabel.text = environment.Name.ToLocalizedString();
			locationLabel.text = environment.Location.ToLocalizedString();
			// Operations show the second description label and hide the first; the campaign Init
			// does the reverse.
			pveDescLabel.gameObject.SetActive(false);
			pvoDescLabel.gameObject.SetActive(true);
			pvoDescLabel.text = vo.Description.ToLocalizedString();
			illustration.texture = globalResourcesManager.GetResourceById<Texture2D>(environment.IllustrationId);
      tokenRewardGroup.SetActive(false);
		}

		public void Init(PVEMissionVO vo)
		{
			pveMapId = vo.Id;
			battleMode = BattleMode.Campaign;

			SC1LootLabel.text = vo.Reward.Get(ResourceType.Soft1).ToFormattedPrice();
			SC2LootLabel.text = vo.Reward.Get(ResourceType.Soft2).ToFormattedPrice();
      // Campaign missions never show the premium reward group.
      hcRewardGroup.SetActive(false);

			for (var i = 0; i < stars.Length; i++)
			{
				// Campaign stars light with sprite 0 instead of sprite 2.
				stars[i].sprite = vo.Stars > i ? starsSprites[0] : starsSprites[1];
			}

			EnvironmentVO environment = gameDataModel.EnvironmentModel.Get(vo.EnvironmentId);
			nameLabel.text = environment.Name.ToLocalizedString();
			locationLabel.text = environment.Location.ToLocalizedString();
			pvoDescLabel.gameObject.SetActive(false);
			pveDescLabel.gameObject.SetActive(true);
			pveDescLabel.text = vo.Description.ToLocalizedString();
			illustration.texture = globalResourcesManager.GetResourceById<Texture2D>(environment.IllustrationId);
      // The token reward shows only for a positive hero id; the label reads "x" plus the amount,
      // e.g. "x5".
      if (vo.RewardHeroId > 0){
        HeroVO hero = heroModel.Get(vo.RewardHeroId);
        tokenRewardGroup.SetActive(true);
        heroRewardIcon.texture = globalResourcesManager.GetResourceById<Texture2D>(hero.IconId);
        TokenAmountLabel.text = "x" + vo.RewardTokenAmount;
      }else{
        tokenRewardGroup.SetActive(false);
      }
		}

		public void OnStartBattle()
		{
			// Resets the battle counter and clears the revenge report id before requesting this
			// map in the recorded mode and firing the load with false.
			battleModel.BattleCounter = 0;
			battleModel.RequestedPVE = pveMapId;
			battleModel.BattleMode = battleMode;
			battleModel.RevengeReportId = null;
			loadBattleSceneCommand.Fire(false);
		}
	}
}
