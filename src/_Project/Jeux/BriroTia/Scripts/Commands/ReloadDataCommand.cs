/*
 * Reloads all data as a chain of signal callbacks. Execute subscribes to authentication and fires
 * the auth command. Once authenticated, it fires the server-data and game-data loads and waits for
 * the game data model to be ready. When that is ready, it fires the user-data load and waits for
 * the map model to change, then fires ReloadDataOverSignal. Each callback unsubscribes itself
 * first, so each step runs once per reload.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
    public class ReloadDataOverSignal : Signal<ReloadDataOverSignal> { }

    public class ReloadDataCommand : Signal<ReloadDataCommand>{}

    public class ReloadDataCommandHandler
    {
        [Inject] private AuthenticateCommand authCommand;
        [Inject]
		private GetServerDataCommand getServerDataCommand;
        [Inject] private GetUserDataCommand getUserDataCommand;
        [Inject] private LoadGameDataCommand loadGameDataCommand;
        [Inject] private ModelSignal.GameDataModelReadySignal gameDataModelReadySignal;
        [Inject] private ModelSignal.MapModelChangedSignal mapModelChangedSignal;
        [Inject] private ReloadDataOverSignal reloadDataOverSignal;
        [Inject] AuthenticateSignal authenticateSignal;

        public void Execute()
        {
            Debug.Log("Execute reload");

            authenticateSignal += OnAuthenticated;
            authCommand.Fire();
        }

        public void OnAuthenticated(AuthenticaticationResponseVO responseVO)
        {
            authenticateSignal -= OnAuthenticated;
            getServerDataCommand.Fire(null);
            loadGameDataCommand.Fire(null);

            // The listener is added after the loads are fired, so it only sees a ready signal
            // raised after this line runs.
            gameDataModelReadySignal += OnGameDataLoaded;
        }

        public void OnGameDataLoaded()
        {
            gameDataModelReadySignal -= OnGameDataLoaded;
            getUserDataCommand.Fire(null);


            mapModelChangedSignal += OnuserDataLoaded;
        }

        public void OnuserDataLoaded()
        {
            mapModelChangedSignal -= OnuserDataLoaded;
            reloadDataOverSignal.Fire();
        }
    }
}
