/*
 * Asks the server for its environment and applies the reply. When the reply holds both an API key
 * and a secret, the handler stores the manifest and server name in the shared ServerModel and
 * marks it initialised. It then asks gameSparksManager to switch environment, and fires
 * authenticateSignal only when that switch returns true. A reply missing either credential makes
 * the manager disconnect and reconnect instead. A failed call switches to a fixed fallback
 * environment.
 */
using System.Collections.Generic;
using Zenject;

namespace BriroTia
{
    public class GetServerEnvironmentCommand : Signal<GetServerEnvironmentCommand, GetServerEnvironmentRequestVO>
    {
    }

    public class GetServerEnvironmentCommandHandler : BaseServiceCommandHandler<GetServerEnvironmentRequestVOSerializer, GetServerEnvironmentRequestVO, GetServerEnvironmentResponseVOSerializer, GetServerEnvironmentResponseVO>
    {
        [Inject]
        private ServerModel serverModel;

        [Inject]
        private GameSparksManager gameSparksManager;

        [Inject]
        private AuthenticateSignal authenticateSignal;

        public GetServerEnvironmentCommandHandler()
        {
            serviceId = "GetServerEnvironment";
        }

        override protected void DoSuccess(GetServerEnvironmentResponseVO data)
        {
            // Both credentials only have to be non-null, so an empty key or secret still passes
            // this check.
            if (data.ServerEnvironment.ApiKey != null && data.ServerEnvironment.ApiSecret != null)
            {
                serverModel.Manifest = data.Manifest;
                serverModel.ServerName = data.ServerEnvironment.Id;
                serverModel.IsInit = true;

                if (gameSparksManager.SwitchEnvironement(data.ServerEnvironment))
                {
                    authenticateSignal.Fire(null);
                }
            }
            else
            {
                gameSparksManager.Disconnect();
                gameSparksManager.Reconnect();
            }
        }

        override protected void DoFail(IDictionary<string, string> errors)
        {
            base.DoFail(errors);

            // Runs after the base failure handling and builds a fixed environment with id "0". The
            // result of SwitchEnvironement is ignored here, so no authentication is fired from
            // this path.
            ServerEnvironmentVO serverEnv = null;
            serverEnv = new ServerEnvironmentVO("0", "YOUR_API_KEY", "YOUR_API_SECRET", true);

            if (serverEnv != null)
            {
                gameSparksManager.SwitchEnvironement(serverEnv);
            }
        }
    }
}
