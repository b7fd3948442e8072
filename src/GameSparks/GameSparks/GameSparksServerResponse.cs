/*
 * Turns a GameSparks typed response into the game's IServerResponse form. On errors, Success stays
 * false and Errors gets either a single "UnknownException" entry from the "error" key or a copy of
 * every error entry as text. Otherwise it reads the request id and raw JSON and, when script data
 * is present, the service id, the Success flag and the "Data" object, which is converted to an
 * IDataObject. Fields start as empty strings, false and empty collections, so absent values keep
 * those defaults.
 */
using Zendenor;
using GameSparks.Core;
using System.Collections.Generic;

namespace BriroTia
{
    public class GameSparksServerResponse : IServerResponse
    {
        public string ServiceId { get; private set; }
        public string RequestId { get; private set; }
        public bool Success { get; private set; }
        public string OriginalData { get; private set; }
        public IDataObject Data { get; private set; }
        public IDictionary<string, string> Errors { get; private set; }

        public GameSparksServerResponse(GSTypedResponse response)
        {
            string serviceId = string.Empty;
            string requestId = string.Empty;
            bool success = false;
            string originalData = string.Empty;
            IDataObject data = new DataObject();
            IDictionary<string, string> errors = new Dictionary<string, string>();

            if (response.HasErrors)
            {
                // A generic "error" key takes precedence, and any other error entries are then
                // dropped.
                if (response.Errors.ContainsKey("error"))
                {
                    errors.Add("UnknownException", response.Errors.GetString("error"));
                }
                else
                {
                    foreach (KeyValuePair<string, object> kvp in response.Errors.BaseData)
                    {
                        errors.Add(kvp.Key, kvp.Value.ToString());
                    }
                }
            }
            else
            {
                success = true;

                GSData responseData = null;
                requestId = response.BaseData.GetString("requestId");
                originalData = response.JSONString;
                
                if (response.ScriptData != null)
                {
                    serviceId = response.ScriptData.ContainsKey("serviceId") ? response.ScriptData.GetString("serviceId") : string.Empty;
                    // A missing Success key counts as success; only an explicit false makes the
                    // call fail.
                    success = response.ScriptData.ContainsKey("Success") ? (response.ScriptData.GetBoolean("Success") == true) : true;
                    responseData = response.ScriptData.ContainsKey("Data") ? response.ScriptData.GetGSData("Data") : null;
                }
                if (responseData != null)
                    data = new GSDataSerializer().ToIDataObject(responseData);
            }

            ServiceId = serviceId;
            RequestId = requestId;
            Success = success;
            OriginalData = originalData;
            Data = data;
            Errors = errors;
        }
    }
}
