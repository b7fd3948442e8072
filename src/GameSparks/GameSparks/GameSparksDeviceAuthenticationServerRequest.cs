/*
 * Adapts a GameSparks device authentication request to the game's IServerRequest interface. The
 * constructor builds a durable CustomDeviceAuthenticationRequest, the setters forward to it and
 * return this for chaining, and Send wraps the raw GameSparks response in a
 * GameSparksServerResponse for the caller.
 */
using Zendenor;
using GameSparks.Core;
using System;

namespace BriroTia
{
    public class GameSparksDeviceAuthenticationServerRequest : IServerRequest<GameSparksDeviceAuthenticationServerRequest, GameSparksServerResponse>
    {
        public string ServiceId { get; set; }
        public IDataObject Data { get; private set; }

        /// <summary>
        /// Held with its derived type so that class's new SetDeviceId and SetDeviceOS are the ones
        /// called.
        /// </summary>
        CustomDeviceAuthenticationRequest deviceAuthenticationRequest;
        
        public GameSparksDeviceAuthenticationServerRequest()
        {
            Data = new DataObject();
            deviceAuthenticationRequest = new CustomDeviceAuthenticationRequest();
            deviceAuthenticationRequest.SetDurable(true);
        }

        public GameSparksDeviceAuthenticationServerRequest SetDeviceId(string value)
        {
            deviceAuthenticationRequest.SetDeviceId(value);
            return this;
        }

        public GameSparksDeviceAuthenticationServerRequest SetDeviceOS(string value)
        {
            deviceAuthenticationRequest.SetDeviceOS(value);
            return this;
        }

        public GameSparksDeviceAuthenticationServerRequest SetScriptData(IDataObject value)
        {
            // The serializer result is cast with as, so anything other than a GSRequestData
            // arrives as null.
            deviceAuthenticationRequest.SetScriptData(new GSDataSerializer().FromIDataObject(value) as GSRequestData);
            return this;
        }

        public void Send(Action<GameSparksServerResponse> response)
        {
            // 30 is the timeout handed to the GameSparks send along with the callback.
            deviceAuthenticationRequest.Send((gameSparksResponse) =>
            {
                response(new GameSparksServerResponse(gameSparksResponse));
            }, 30);
        }
    }
}
