/*
 * Initialises the fullscreen result content with the data and the battle type, then shows it with
 * an empty title and a false flag.
 */
namespace BriroTia
{
	using Zenject;

	public class ShowBattleResultPopupCommandHandler
	{
		[Inject] private PopupManager manager;
		[Inject] private BattleResultFullscreenContent battleResultPopupContent;

		public void Execute(BattleResultPopupInfoVO vo, Ref<BattleType> battleType)
		{
			battleResultPopupContent.Init(vo, battleType);
			manager.Show(battleResultPopupContent.GetType(), string.Empty, false);
		}
	}
}
