/*
 * Keeps the player's quests keyed by slot index, merges server updates into them, and asks the
 * server for fresh quests once a claimed quest's cooldown ends. UpdateProgress copies each
 * incoming quest onto the stored object for its slot, so references held elsewhere see the new
 * values. It fires a progress signal when progress rose, recomputes IsQuestToClaim and then fires
 * the quests-changed signal. Init, run by injection, listens to ServerModel's UTCTime ticks and
 * uses the IsRefreshing flag so each expired claimed quest fires the fetch command once until the
 * next update clears that flag. GetQuests returns a sorted copy.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using VoidSignals;
using UniRx;

namespace BriroTia
{
    public class QuestModel
    {
        [Inject]
        GameDataModel gameDataModel;
        [Inject]
        PlayerModel playerModel;
        [Inject]
        UISignal.DisplayQuestProgressSignal displayQuestProgressSignal;
        [Inject]
        UISignal.QuestsChangedSignal questsChangedSignal;
        [Inject]
        GetUserQuestsServiceCommand getUserQuestsServiceCommand;
        [Inject]
        ServerModel serverModel;

        /// <summary>
        /// Slot index to quest, one entry per slot; once a slot is present its object is updated in
        /// place rather than replaced.
        /// </summary>
        readonly Dictionary<int, QuestProgressVO> questsDict;
        IObservable<int> timeObserver;

        /// <summary>
        /// True while at least one stored quest has status Completed; recomputed on every
        /// UpdateProgress.
        /// </summary>
        public ReactiveProperty<bool> IsQuestToClaim { get; private set; }

        public QuestModel()
        {
            questsDict = new Dictionary<int, QuestProgressVO>();
            IsQuestToClaim = new ReactiveProperty<bool>(false);
        }

        [Inject]
        void Init()
        {
            serverModel.UTCTime.Subscribe(_ =>
            {
                foreach (KeyValuePair<int, QuestProgressVO> questPair in questsDict)
                {
                    // Example: a quest claimed with EndCooldownTime 5000 triggers on the first
                    // tick where UTCTime is 5001 or more; IsRefreshing then blocks a second fetch
                    // on later ticks.
                    if (!questPair.Value.IsRefreshing && questPair.Value.Status == QuestStatus.Claimed && questPair.Value.EndCooldownTime < serverModel.UTCTime.Value)
                    {
                        questPair.Value.IsRefreshing = true;
                        getUserQuestsServiceCommand.Fire(null);
                    }
                }
            });
        }

        public CrateVO GetQuestCrateReward()
        {
            return playerModel.QuestCrate;
        }

        public void UpdateProgress(IList<QuestProgressVO> list)
        {
            // Reset first so the flag can turn false when no Completed quest remains after the
            // merge.
            IsQuestToClaim.Value = false;
            for (int i = 0, count = list.Count; i < count; i++)
            {
                QuestProgressVO newUpdate = list[i];
                QuestProgressVO questInModel;
                if (questsDict.TryGetValue(newUpdate.SlotIndex, out questInModel))
                {
                    float progress = questInModel.ProgressValue; //Progress before update
                    questInModel.Condition = newUpdate.Condition;
                    questInModel.EndCooldownTime = newUpdate.EndCooldownTime;
                    questInModel.Name = newUpdate.Name;
                    questInModel.Description = newUpdate.Description;
                    questInModel.ProgressValue = newUpdate.ProgressValue;
                    questInModel.Reward = newUpdate.Reward;
                    questInModel.Status = newUpdate.Status;
                    questInModel.TargetValue = newUpdate.TargetValue;
                    questInModel.StartTime = newUpdate.StartTime;
                    questInModel.Requirement = newUpdate.Requirement;
                    questInModel.IsDiscardable = newUpdate.IsDiscardable;
                    // Clearing the flag lets the UTCTime subscription in Init request a refresh
                    // again if this slot is still an expired claimed quest.
                    questInModel.IsRefreshing = false;
                    // Example: progress 3 before and 5 after fires the signal with the quest and
                    // 3, so the display gets the old value too; claimed quests and slots seen for
                    // the first time fire nothing.
                    if (questInModel.Status != QuestStatus.Claimed && questInModel.ProgressValue > progress)
                    {
                        displayQuestProgressSignal.Fire(questInModel, progress);
                    }
                }
                else
                {
                    // A new slot stores the incoming object itself.
                    questsDict[newUpdate.SlotIndex] = newUpdate;
                }
            }
            foreach (var quest in questsDict.Values)
            {
                if (quest.Status == QuestStatus.Completed)
                {
                    IsQuestToClaim.Value = true;
                }
            }
            questsChangedSignal.Fire();
        }

        public IList<QuestProgressVO> GetQuests()
        {
            List<QuestProgressVO> list = new List<QuestProgressVO>(questsDict.Values);
            IComparer<QuestProgressVO> comparer = new QuestOrderingClass();
            list.Sort(comparer);
            return list;
        }
    }

    /// <summary>
    /// Orders quests by StartTime ascending, then by SlotIndex for quests that started at the same
    /// time.
    /// </summary>
    public class QuestOrderingClass : IComparer<QuestProgressVO>
    {
        public int Compare(QuestProgressVO x, QuestProgressVO y)
        {
            int toRet = x.StartTime.CompareTo(y.StartTime);
            if (toRet == 0)
            {
                toRet = x.SlotIndex.CompareTo(y.SlotIndex);
            }
            return toRet;
        }
    }
}
