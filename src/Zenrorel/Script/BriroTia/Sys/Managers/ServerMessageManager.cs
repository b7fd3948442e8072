/*
 * Dispatches pushed server messages by ServiceMessageType. Each case decodes the payload with its
 * own serializer and then updates the matching model, fires a signal or command, or hands data to
 * the tutorial manager. Resource and crown crate changes that arrive during an active battle are
 * queued instead of applied, and ProcessPendingMessages later replays the queue through the same
 * dispatcher. Message types without a case are ignored.
 */
using UnityEngine;
using System;
using Zendenor;
using UISignal;
using ModelSignal;
using System.Collections.Generic;
using ServerSignal;
using Zenject;

namespace BriroTia
{
    public class ServerMessageManager
    {
        [Inject]
        private DisplayMessageSignal displayMessageSignal;
        
        [Inject]
        private SeasonEndSignal seasonEndSignal;
        
        [Inject]
        private UpdateIncrementalAchievement updateIncrementalAchievementTrigger;

        [Inject]
        private LoadSceneCommand loadSceneCommand;
        
        [Inject]
        private ShowPopupCommand showPopupCommand;

        [Inject]
        private PlayerModel playerModel;
        
        [Inject]
        private ServerModel serverModel;
        
        [Inject]
        private BattleModel battleModel;
        
        [Inject]
        private ResourcesModel<ResourcesVO> resourcesModel;

        [Inject]
        private HeroModel heroModel;
        
        [Inject]
        private QuestModel questModel;

        [Inject]
        private ChatModel chatModel;
        
        [Inject]
        private PVEMissionsModel pveMissionsModel;

        [Inject]
        private OperationModel operationModel;

        [Inject]
        private TutorialManager tutorialManager;

        /// <summary>
        /// Holds deferred messages in arrival order with their type and raw data, so replay handles
        /// them as if newly received.
        /// </summary>
        Queue<ServiceMessage> pendingMessagesQueue;

        public ServerMessageManager()
        {
            pendingMessagesQueue = new Queue<ServiceMessage>();
        }

        /// <summary>
        /// Replays every queued message through OnServerMessageReceived, oldest first, dequeuing
        /// each one before it is dispatched.
        /// </summary>
        public void ProcessPendingMessages()
        {
            while(pendingMessagesQueue.Count>0)
            {
                var pendingMessage = pendingMessagesQueue.Dequeue();
                OnServerMessageReceived(pendingMessage.Type, pendingMessage.Data);
            }
        }

        /// <summary>
        /// The Ref wrapper is cast to the enum to choose the case, while the wrapper itself is what
        /// gets stored when a message is queued.
        /// </summary>
        public void OnServerMessageReceived(Ref<ServiceMessageType> type, IDataObject message)
        {
            switch ((ServiceMessageType)type)
            {
                case ServiceMessageType.SeasonEnded:
                {
                    // Season end is not announced while the player is still in the first-time user
                    // experience; the message is dropped, not queued.
                    if (playerModel.UserStatus == UserStatus.InFTUE)
                        return;
                        
                    seasonEndSignal.Fire(true);
                    break;
                }
                case ServiceMessageType.ResourcesChanged:
                {
                    // Resource updates are held back during a battle and applied only when the
                    // queue is replayed.
                    if (battleModel.IsActive)
                    {
                        pendingMessagesQueue.Enqueue(new ServiceMessage { Type = type, Data = message });
                    }
                    else
                    {
                        ResourcesResponseVO updateResourcesMessageResponseVO = new ResourcesResponseVOSerializer().FromIDataObject(message);

                        resourcesModel.SetMax(updateResourcesMessageResponseVO.MaxResourcesVO);
                        resourcesModel.Set(updateResourcesMessageResponseVO.ResourcesVO, updateResourcesMessageResponseVO.Reason, updateResourcesMessageResponseVO.Id, updateResourcesMessageResponseVO.FirstHCSpent);
                    }
                    break;
                }
                case ServiceMessageType.ShowPopup:
                {
                    ShowPopupResponseVO showPopupResponseVO = new ShowPopupResponseVOSerializer().FromIDataObject(message);
                    showPopupCommand.Fire(showPopupResponseVO.PopupType);
                    break;
                }
                case ServiceMessageType.DisplayMessage:
                {
                    InfoMessageVO infoMessageVO = new InfoMessageVOSerializer().FromIDataObject(message);
                    string messageToDisplay = infoMessageVO.Message.ToLocalizedString();
                    // -1 marks a message without a value. Otherwise the localized text is used as
                    // a format string whose {0} receives the value formatted as a time string.
                    if (infoMessageVO.Value != -1)
                        messageToDisplay = String.Format(infoMessageVO.Message.ToLocalizedString(), infoMessageVO.Value.ToTimeString());
                    displayMessageSignal.Fire(messageToDisplay, infoMessageVO.Type);
                    break;
                }
                case ServiceMessageType.HeroesChanged:
                {
                    HeroesChangedMessageResponseVO heroesChangedMessageResponseVO = new HeroesChangedMessageResponseVOSerializer().FromIDataObject(message);
                    heroModel.UpdateUserHeroes(heroesChangedMessageResponseVO.Heroes);
                    break;
                }
                case ServiceMessageType.ExperienceChanged:
                {
                    ExperienceChangedMessageResponseVO experienceChangedMessageResponseVO = new ExperienceChangedMessageResponseVOSerializer().FromIDataObject(message);
                    playerModel.UpdateLevelInfos(experienceChangedMessageResponseVO.LevelInfos);
                    break;
                }
                case ServiceMessageType.CrownCrateChanged:
                {
                    // Same deferral rule as ResourcesChanged.
                    if (battleModel.IsActive)
                    {
                        pendingMessagesQueue.Enqueue(new ServiceMessage { Type = type, Data = message });
                    }
                    else
                    {
                        CrownCrateChangedMessageResponseVO crownCrateChangedMessageResponseVO = new CrownCrateChangedMessageResponseVOSerializer().FromIDataObject(message);
                        playerModel.UpdateCrownCrate(crownCrateChangedMessageResponseVO.CrownCrateInfos);
                    }
                    break;
                }
                case ServiceMessageType.FTUETriggered:
                {
                    FTUETriggeredMessageResponseVO fTUETriggeredMessageResponseVO = new FTUETriggeredMessageResponseVOSerializer().FromIDataObject(message);
                    tutorialManager.ReceiveTutorialVO(fTUETriggeredMessageResponseVO.FTUE);
                    break;
                }
                case ServiceMessageType.QuestProgress:
                {
                    QuestProgressMessageVO questProgressMessageVO = new QuestProgressMessageVOSerializer().FromIDataObject(message);
                    questModel.UpdateProgress(questProgressMessageVO.Quests);
                    break;
                }
                case ServiceMessageType.Maintenance:
                {
                    // Maintenance sends the client back to the scene named "Loading".
                    loadSceneCommand.Fire("Loading");
                    break;
                }
                case ServiceMessageType.ChatMessage:
                {
                    var chatMessageList = new ReceiveChatMessageServiceResponseVOSerializer().FromIDataObject(message).Messages;
                    chatModel.AddMessages(chatMessageList);
                    break;
                }
                case ServiceMessageType.PVEChanged:
                {
                    PVEMissionVO mission = new PVEChangedMessageSerializer().FromIDataObject(message).Mission;
                    pveMissionsModel.Update(mission);
                    break;
                }
                case ServiceMessageType.OperationsChanged:
                {
                    var operationsChangedMessageResponse = new OperationChangedMessageSerializer().FromIDataObject(message);
                    operationModel.UpdateProgress(operationsChangedMessageResponse.Operations);
                    break;
                }
                case ServiceMessageType.UserActionsCountersChanged:
                {
                    // The decoded counters are passed through the achievement signal as they are.
                    var userActionsCounters = new UserActionsCountersChangedMessageSerializer().FromIDataObject(message).Message;
                    updateIncrementalAchievementTrigger.Fire(userActionsCounters);
                    break;
                }
                case ServiceMessageType.UpdateUTCTime:
                {
                    UpdateUTCTimeMessageResponseVO updateUTCTimeMessageResponse = new UpdateUTCTimeMessageResponseVOSerializer().FromIDataObject(message);
                    serverModel.UpdateUTCTime(updateUTCTimeMessageResponse.UTCTime);
                    break;
                }
                case ServiceMessageType.NewBattleReports:
                {
                    UpdateNewBattleReportsResponseVO updateNewBattleReportsResponseVO = new UpdateNewBattleReportsResponseVOSerializer().FromIDataObject(message);
                    playerModel.NewBattleReports.Value = updateNewBattleReportsResponseVO.NewBattleReports;
                    break;
                }
            }
        }
    }
}
