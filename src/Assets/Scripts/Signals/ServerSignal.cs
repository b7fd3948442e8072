/*
 * Declares the Zenject signal types for server availability, requests and messages.
 */
using System;
using BriroTia;
using Zendenor;
using Zenject;

namespace ServerSignal
{
    public class ProcessPendingServerMessagesSignal : Signal<ProcessPendingServerMessagesSignal> { }
    public class SeasonEndSignal : Signal<SeasonEndSignal, Ref<bool>> { }
    /// <summary>
    /// Carries a Ref&lt;bool&gt;, the same type LoadingMediator.OnGSAvailable accepts.
    /// </summary>
    public class ServerAvailableSignal : Signal<ServerAvailableSignal, Ref<bool>> { }
    public class ServerMessageSignal : Signal<ServerMessageSignal, Ref<ServiceMessageType>, IDataObject> { }
    public class ServerRequestDone : Signal<ServerRequestDone> { }
    /// <summary>
    /// Passes the request together with its response callback.
    /// </summary>
    public class ServerRequestFailedSignal : Signal<ServerRequestFailedSignal, GameSparksServerRequest, Action<GameSparksServerResponse>> { }
    public class ServerRequestSlowSignal : Signal<ServerRequestSlowSignal> { }
}
