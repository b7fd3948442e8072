/*
 * Connects GameSparks to the game's signals: availability changes are forwarded as a
 * server-available signal, incoming script messages and the messages bundled in an authentication
 * response become server-message signals, and a successful device authentication fires the
 * authenticate signal with the parsed response. The constructor subscribes to the static
 * GameSparks events and the injected Initialize then reports an already available connection.
 * SwitchEnvironement rebuilds the GameSparks component with new credentials when the requested key
 * or preview flag differs from the current one.
 */
using GameSparks.Api.Messages;
using GameSparks.Core;
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class GameSparksManager
    {
        [Inject]
        private AuthenticateSignal authTrigger;
        [Inject]
        private ServerSignal.ServerAvailableSignal serverAvailableTrigger;
        [Inject]
        private ServerSignal.ServerMessageSignal serverMessageTrigger;

        #region Init

        /// <summary>
        /// The constructor subscribes to static GameSparks events and replaces the global script
        /// message listener, so only the latest instance receives script messages.
        /// </summary>
        public GameSparksManager()
        {
            GS.GameSparksAvailable += OnGameSparksAvailable;
            GS.GameSparksAuthenticated += OnGameSparksAuthenticated;
            ScriptMessage.Listener = OnMessageReceived;
        }

        /// <summary>
        /// Runs after injection, so signals are ready; it reports a connection that was already up
        /// before this object existed.
        /// </summary>
        [Inject]
        public void Initialize()
        {
            if (GS.Available)
            {
                serverAvailableTrigger.Fire(true);
            }
        }

        private void OnMessageReceived(ScriptMessage message)
        {
            // Each message carries an integer "Type", cast to the message enum, and a "Data"
            // object converted to a data object for listeners.
            GSData data = message.Data;
            var messageType = (ServiceMessageType) data.GetInt("Type").Value;
            GSData payload = data.GetGSData("Data");
            var dataObject = new GSDataSerializer().ToIDataObject(payload);
            serverMessageTrigger.Fire(messageType, dataObject);
        }

        #endregion

        #region Generic methods

        public bool IsAvailable()
        {
            return GS.Available;
        }

        private void OnGameSparksAuthenticated(string userId)
        {
            Debug.Log("OnGameSparksAuthenticated: " + userId);
        }

        private void OnGameSparksAvailable(bool available)
        {
            Debug.Log("OnGameSparksAvailable: " + available);
            serverAvailableTrigger.Fire(available);
        }

        public void Disconnect()
        {
            GS.Disconnect();
        }

        public void Reconnect()
        {
            GS.Reconnect();
        }

        #endregion
        
        public void Authenticate()
        {
            Debug.Log("Sending authentication");
            var request = new GameSparksDeviceAuthenticationServerRequest();
            request.Send((response) => {
                // Bundled messages are dispatched before Success is checked, so they are forwarded
                // even when authentication fails.
                if ((response.Data.ContainsKey("Messages")))
                {
                    var list = response.Data.GetDataObjectList("Messages");
                    if(list != null)
                        for (int i = 0, size = list.Count; i < size; i++)
                        {
                            var messageType = (ServiceMessageType)list[i].GetInt("Type").Value;
                            var payload = list[i].GetDataObject("Data");
                            
                            serverMessageTrigger.Fire(messageType, payload);
                        }
                }
                
                
                if (response.Success)
				{
					Debug.Log("Device Authenticated...");
					authTrigger.Fire(new AuthenticaticationResponseVOSerializer().FromIDataObject(response.Data));
				} 
				else 
				{
					Debug.Log("Error Authenticating Device...");
				}
			});
        }
        
        /// <summary>
        /// Returns true when the current key and preview flag already match, and false after a
        /// switch has been performed.
        /// </summary>
        public bool SwitchEnvironement(ServerEnvironmentVO serverEnvironmentVO)
        {
	        if (GameSparksSettings.ApiKey == serverEnvironmentVO.ApiKey && GameSparksSettings.PreviewBuild.Equals(serverEnvironmentVO.IsPreview))
	        {
		        Debug.Log("already on the right env.");
		        return true;
	        }

	        Disconnect();
	        
			Debug.Log("Switch environment");
			// Expects an active GameObject named "GameSparks" in the scene.
			GameObject gameSparks = GameObject.Find("GameSparks");
            // The object is deactivated while the old component is destroyed and the settings are
            // changed, then reactivated with a new component and reconnected.
            gameSparks.SetActive(false);
            Object.Destroy(gameSparks.GetComponent<GameSparksUnity>());
            
            GameSparksSettings.ApiKey = serverEnvironmentVO.ApiKey;
            GameSparksSettings.ApiSecret = serverEnvironmentVO.ApiSecret;
            GameSparksSettings.PreviewBuild = serverEnvironmentVO.IsPreview;
	        gameSparks.AddComponent<GameSparksUnity>().settings = GameSparksSettings.Instance;

            gameSparks.SetActive(true);
	        
	       Reconnect();
	       return false;
        }
    }
}
