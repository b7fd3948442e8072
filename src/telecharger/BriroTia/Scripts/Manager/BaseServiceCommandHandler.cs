/*
 * Gives every service command the same flow. A typed signal carries a request VO to a handler,
 * which serializes it and sends it as a GameSparks request under the serviceId its subclass set.
 * On a successful response, any embedded server messages are dispatched first, then the data is
 * deserialized and passed to DoSuccess. A failure whose error keys or texts mention "timeout" goes
 * to the request-failed signal together with the request and callback. Every other failure goes to
 * DoFail, which by default shows one localized message per error.
 */
using System;
using System.Collections.Generic;
using Zendenor;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using Zenject;


namespace BriroTia
{
    /// <summary>
    /// Signal to be subclassed for all services returning BaseServiceCommandHandler
    /// </summary>
    /// <typeparam name="TServiceSignal"></typeparam>
    /// <typeparam name="TRequestVO"></typeparam>
    public abstract class BaseServiceSignal<TServiceSignal, TRequestVO> : Signal<TServiceSignal, TRequestVO>
        where TServiceSignal : Signal<TServiceSignal, TRequestVO>
        where TRequestVO : class, IServiceRequestVO
    {
        protected BaseServiceSignal()
        {
        }
    }

    
    /// <summary>
    /// Base for all service command handlers
    /// </summary>
    /// <typeparam name="TRequestSerializer"></typeparam>
    /// <typeparam name="TServerRequest"></typeparam>
    /// <typeparam name="TResponseSerializer"></typeparam>
    /// <typeparam name="TServerResponse"></typeparam>
    public abstract class BaseServiceCommandHandler<TRequestSerializer,
        TServerRequest,
        TResponseSerializer,
        TServerResponse>
        where TRequestSerializer : IDataSerializer<TServerRequest>, new()
        where TServerRequest : IServiceRequestVO
        where TResponseSerializer : IDataSerializer<TServerResponse>, new()
        where TServerResponse : IServiceResponseVO
    {
        /// <summary>
        /// Id of the service called
        /// </summary>
        protected string serviceId;

        [Inject]
        private UISignal.DisplayMessageSignal displayMessageSignal;

        [Inject]
        private ServerSignal.ServerMessageSignal serverMessageSignal;

        /// <summary>
        /// This server request signal will be trigger if the request could not be performed
        /// </summary>
        [Inject]
        private ServerSignal.ServerRequestFailedSignal serverRequestFailedSignal;

        [Inject]
        private ServerSignal.ServerRequestSlowSignal serverRequestSlow;

        [Inject]
        private ServerSignal.ServerRequestDone serverRequestDone;

        [Inject]
        private GameDataModel gameDataModel;

        /// <summary>
        /// Holds the request from the latest Execute call. OnResponse passes it to the failed
        /// signal on a timeout, so a later Execute on the same instance replaces what gets passed
        /// there.
        /// </summary>
        private GameSparksServerRequest request;

        protected BaseServiceCommandHandler()
        {
            
        }

        public virtual void Execute(TServerRequest data)
        {
            // A new request object is built on every call and is given the failed, slow and done
            // signals and the game data model.
            request = new GameSparksServerRequest(
                    serviceId,
                    serverRequestFailedSignal,
                    serverRequestSlow,
                    serverRequestDone,
                    gameDataModel);

            // Null data still sends the request, just without Data set. Only non-null data is
            // serialized, each time with a fresh TRequestSerializer.
            if (data != null)
            {
                TRequestSerializer requestSerializer = new TRequestSerializer();
                request.Data = requestSerializer.ToIDataObject(data);
            }

            // OnResponse is the callback for this request, and the timeout path hands the same
            // callback on together with the request.
            request.Send(OnResponse);
        }


        protected void OnResponse(GameSparksServerResponse response)
        {
            if (response.Success)
            {

                // Server messages are dispatched before DoSuccess, so their listeners run before
                // the subclass reacts. Each entry supplies an integer "Type" and a "Data" object.
                if (response.Data.ContainsKey("Messages"))
                {
                    IList<IDataObject> messages = response.Data.GetDataObjectList("Messages");
                    if (messages != null)
                    {
                        int messageCount = messages.Count;

                        for (int i = 0; i < messageCount; i++)
                        {
                            int type = messages[i].GetInt("Type").Value;

                            IDataObject d = messages[i].GetDataObject("Data");

                            // The integer is cast straight to ServiceMessageType, so the numbers
                            // sent must line up with that enum's values.
                            serverMessageSignal.Fire((ServiceMessageType)type, d);
                        }
                    }
                }
                // Deserialization reads the whole response data, including the Messages list that
                // was already dispatched above.
                TResponseSerializer dataSerializer = new TResponseSerializer();
                TServerResponse data = dataSerializer.FromIDataObject(response.Data);
                this.DoSuccess(data);
            }
            else
            {
                // On a timeout, DoFail does not run, so subclass steps there, such as unblocking
                // the screen or loading a scene, are skipped. Instead the request and OnResponse
                // go to the failed signal's listeners.
                if (IsTimeoutError(response.Errors))
                {
                    serverRequestFailedSignal.Fire(request, OnResponse);
                }

                else
                {
                    this.DoFail(response.Errors);
                }
            }
        }

        private bool IsTimeoutError(IDictionary<string, string> errors)
        {
            // The check ignores case through ToLower. A match in any key or any value counts, so a
            // value of "Request Timeout" under key "error" returns true. An empty dictionary
            // returns false.
            foreach (KeyValuePair<string, string> kp in errors)
            {
                if (kp.Value.ToLower().Contains("timeout") || kp.Key.ToLower().Contains("timeout"))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Method to handle course of actions of when the request is successful
        /// </summary>
        /// <param name="data"></param>
        protected abstract void DoSuccess(TServerResponse data);


        /// <summary>
        /// Method to handle errors, can be override in child if needed
        /// </summary>
        /// <param name="errors"></param>
        protected virtual void DoFail(IDictionary<string, string> errors)
        {
            // Shows one message per error entry. Key "GameException" shows just the localized
            // value, and any other key shows it with the prefix "Unknown Error:". An empty
            // dictionary shows nothing.
            foreach (KeyValuePair<string, string> kp in errors)
            {
                switch (kp.Key)
                {
                    case "GameException":
                        this.displayMessageSignal.Fire(BriroTiaExtensions.ToLocalizedString(kp.Value), MessageType.Negative);
                        break;

                    default:
                        this.displayMessageSignal.Fire("Unknown Error:" + BriroTiaExtensions.ToLocalizedString(kp.Value), MessageType.Negative);
                        break;
                }
            }
        }
    }
}
