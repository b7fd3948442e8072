/*
 * Device authentication request that attaches the game version number and the device model as
 * script data on construction, and supplies its own SetDeviceId and SetDeviceOS that write
 * straight into the request data.
 */
using GameSparks.Api.Requests;
using GameSparks.Core;

namespace BriroTia
{
    public class CustomDeviceAuthenticationRequest : DeviceAuthenticationRequest
    {
        public CustomDeviceAuthenticationRequest()
        {
            string modelStr = UnityEngine.SystemInfo.deviceModel;

            SetScriptData(new GSRequestData(new System.Collections.Generic.Dictionary<string, object>()
            {
                { "GameVersion", VersionNumber.Number },
                { "HardwareId", modelStr }
            }));
        }

        /// <summary>
        /// Declared with new, so this version runs only when called through this type, as
        /// GameSparksDeviceAuthenticationServerRequest does.
        /// </summary>
        public new DeviceAuthenticationRequest SetDeviceId(string deviceId)
        {
            request.AddString("deviceId", deviceId);
            return this;
        }

        public new DeviceAuthenticationRequest SetDeviceOS(string deviceOS)
        {
            request.AddString("deviceOS", deviceOS);
            return this;
        }
    }
}
