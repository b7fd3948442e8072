/*
 * Runs the start-up chain. Initialize starts it at once if the server is already available;
 * otherwise it starts when OnGSAvailable receives true. The chain requests the server environment,
 * then authentication results pass through OnLoginComplete, then the language loads, then game
 * data. Game data triggers both server and mothership data, and only the mothership's arrival goes
 * on to user data. User data leads to asset bundles, and finally the "Game" scene loads. Two flags
 * keep repeated signals from restarting finished steps.
 */
using UnityEngine;
using Zenject;

namespace BriroTia
{
    // Drives start-up in the Loading scene: each step fires the next command when the signal of the
    // previous one arrives, then loads the Game scene.
    public class LoadingMediator : MonoBehaviour, IInitializable
    {
        [SerializeField] private Platform platform;

        [Inject] private GetServerEnvironmentCommand getServerEnvironmentCommand;
        [Inject] private AuthenticateCommand authenticateCommand;
        [Inject] private InitLanguageCommand initLanguageCommand;
        [Inject] private LoadGameDataCommand loadGameDataCommand;
        [Inject] private GetServerDataCommand getServerDataCommand;
        [Inject] private GetMothershipDataCommand getMothershipDataCommand;
        [Inject] private GetUserDataCommand getUserDataCommand;
        [Inject] private LoadAssetBundleCommand loadAssetBundleCommand;
        [Inject] private ShowMaintenanceCommand showMaintenanceCommand;
        [Inject] private ShowUpdateCommand showUpdateCommand;
        [Inject] private LoadSceneCommand loadSceneCommand;
        [Inject] private GameSparksManager gameSparksManager;

        /// <summary>
        /// Set by the first successful login. It blocks further environment requests and language
        /// loads, and OnLanguageLoaded does nothing until it is set.
        /// </summary>
        private bool loggedIn;
        /// <summary>
        /// Set when user data first arrives; after that, repeated mothership and user-data signals
        /// start nothing.
        /// </summary>
        private bool userDataLoaded;

        public void Initialize()
        {
            if (gameSparksManager.IsAvailable())
            {
                OnGSAvailable(true);
            }
        }

        public void OnGSAvailable(Ref<bool> available)
        {
            if (available.Value && !loggedIn)
            {
                Debug.Log("Loading: server available, getting the server environment");
                getServerEnvironmentCommand.Fire(new GetServerEnvironmentRequestVO(Application.version, platform));
            }
        }

        public void OnLoginComplete(AuthenticaticationResponseVO response)
        {
            // A null response fires authentication again rather than stopping the chain.
            if (response == null)
            {
                authenticateCommand.Fire();
            }
            else if (response.IsMaintenance)
            {
                showMaintenanceCommand.Fire(string.Empty, false);
            }
            else if (response.IsUpdateNeeded)
            {
                showUpdateCommand.Fire(false);
            }
            else if (!loggedIn)
            {
                loggedIn = true;
                Debug.Log("Loading: logged in as " + response.UserId + ", loading the language");
                initLanguageCommand.Fire();
            }
        }

        public void OnLanguageLoaded()
        {
            if (!loggedIn) return;
            Debug.Log("Loading: language loaded, loading the game data");
            loadGameDataCommand.Fire(new LoadGameDataServiceRequestVO());
        }

        public void OnGameDataLoaded()
        {
            Debug.Log("Loading: game data loaded, loading the server and mothership data");
            // Both requests go out together; OnMothershipLoaded alone continues the chain.
            getServerDataCommand.Fire(new GetServerDataRequestVO());
            getMothershipDataCommand.Fire(new GetMothershipDataRequestVO());
        }

        public void OnMothershipLoaded()
        {
            // Before user data has arrived, each mothership signal sends another user-data
            // request. Only the first answer moves on, because OnUserDataLoaded sets the flag.
            if (userDataLoaded) return;
            Debug.Log("Loading: mothership loaded, loading the user data");
            getUserDataCommand.Fire(new GetUserDataRequestVO());
        }

        public void OnUserDataLoaded()
        {
            if (userDataLoaded) return;
            userDataLoaded = true;
            Debug.Log("Loading: user data loaded, loading the asset bundles");
            loadAssetBundleCommand.Fire();
        }

        public void OnAssetBundleLoaded()
        {
            Debug.Log("Loading: asset bundles ready, loading the game scene");
            loadSceneCommand.Fire("Game");
        }
    }
}
