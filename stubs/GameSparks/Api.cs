// Stand-in for the GameSparks SDK (GameSparks.Api): the requests, responses and script messages the game uses; not the real SDK.
using System;
using GameSparks.Api.Responses;
using GameSparks.Core;

namespace GameSparks.Api.Requests
{
	public class LogEventRequest : GSTypedRequest<LogEventRequest, LogEventResponse>
	{
		public LogEventRequest() : base(".LogEventRequest", data => new LogEventResponse(data)) { }

		public LogEventRequest SetEventKey(string eventKey) { request.AddString("eventKey", eventKey); return this; }
		public LogEventRequest SetEventAttribute(string attributeName, string value) { request.AddString(attributeName, value); return this; }
		public LogEventRequest SetEventAttribute(string attributeName, GSData value) { request.AddObject(attributeName, value); return this; }
	}

	public class DeviceAuthenticationRequest : GSTypedRequest<DeviceAuthenticationRequest, AuthenticationResponse>
	{
		public DeviceAuthenticationRequest() : base(".DeviceAuthenticationRequest", data => new AuthenticationResponse(data)) { }

		public DeviceAuthenticationRequest SetScriptData(GSRequestData scriptData) { request.AddObject("scriptData", scriptData); return this; }
	}
}

namespace GameSparks.Api.Responses
{
	public class LogEventResponse : GSTypedResponse
	{
		public LogEventResponse(GSData data) : base(data) { }
	}

	public class AuthenticationResponse : GSTypedResponse
	{
		public AuthenticationResponse(GSData data) : base(data) { }
	}
}

namespace GameSparks.Api.Messages
{
	public class ScriptMessage
	{
		public static Action<ScriptMessage> Listener;

		readonly GSData message;
		internal ScriptMessage(GSData message) { this.message = message; }

		public GSData Data => message.GetGSData("data");
	}
}
