/*
 * Plays the end-of-season sequence in the colony view. It moves the camera, hides the HUD, selects
 * the Home tab, plays the cutscene sound, closes popups and blocks the screen. It then clears the
 * map's EndCycle flag and, after a three-second coroutine delay, fires the season-end popup
 * command with true.
 */
namespace BriroTia
{
	using System.Collections;
	using DG.Tweening;
	using UnityEngine;
	using Zenject;

	public class PlayEndSeasonSequenceCommandHandler
	{
		[Inject(Id = TabCamera.Colony)] private CameraController cameraController;
		[Inject] private MapModel mapModel;
		[Inject] private UISignal.SelectTabSignal selectTabSignalTrigger;
		[Inject] private UISignal.BlockScreenSignal blockScreenSignal;
		[Inject] private UISignal.HidePopupSignal hidePopupSignal;
		[Inject] private AudioManager audioManager;
		[Inject] private GameHudMediator gameHudMediator;
		[Inject] private ShowSeasonEndPopupCommand showCycleEndPopupCommand;

		public void Execute()
		{
			cameraController.FlyTo(new Vector3(0, 0, 27), 0, 0 , Ease.Unset, true);

			gameHudMediator.Hide();

			selectTabSignalTrigger.Fire(TabName.Home);

			audioManager.PlaySound(AudioList.SpaceshipLeavingCutscene);
			hidePopupSignal.Fire(Popup.None);
			blockScreenSignal.Fire(true);

			mapModel.EndCycle = false;
			CoroutineHelper.Instance.StartCoroutine(EndSequence(3f));
		}

		private IEnumerator EndSequence(float delay)
		{
			yield return new WaitForSeconds(delay);
			showCycleEndPopupCommand.Fire(true);
		}
	}
}
