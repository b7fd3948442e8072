/*
 * Zenject signal that carries a boolean wrapper when a battle-scene load is requested.
 */
namespace BriroTia
{
	using Zenject;
	public class LoadBattleSceneCommand : Signal<LoadBattleSceneCommand, Ref<bool>> { }
}
