/*
 * Holds operations keyed by Difficulty and requests fresh operation data once a three-star
 * operation's cooldown has ended. Zenject injects the fields and then calls Init, which subscribes
 * to the server clock. On each tick, any qualifying operation is flagged IsRefreshing and the
 * fetch command is fired. UpdateProgress merges the results back, and GetOperations returns them
 * sorted by ascending Difficulty.
 */
using System.Collections.Generic;
using UniRx;
using Zenject;

namespace BriroTia
{
    public class OperationModel
    {
        [Inject] ServerModel serverModel;
        [Inject] GetUserOperationsServiceCommand getUserOperationsServiceCommand;

        readonly Dictionary<int, OperationVO> operationsDict;

        public OperationModel()
        {
            operationsDict = new Dictionary<int, OperationVO>();
        }

        [Inject]
        void Init()
        {
            serverModel.UTCTime.Subscribe(_ =>
            {
                foreach (var kvp in operationsDict)
                {
                    // The condition does not check IsRefreshing, so the command fires on every
                    // clock change for as long as the cooldown end stays in the past.
                    if (kvp.Value.Stars == 3 && kvp.Value.EndCooldownTime != 0 &&
                        serverModel.UTCTime.Value > kvp.Value.EndCooldownTime)
                    {
                        kvp.Value.IsRefreshing = true;
                        getUserOperationsServiceCommand.Fire(null);
                    }
                }
            });
        }

        public void UpdateProgress(IList<OperationVO> l)
        {
            foreach (var v in l)
            {
                // Existing entries are updated field by field, so objects already handed out see
                // the new values and IsRefreshing resets. A new Difficulty stores the passed
                // object itself, and entries are never removed.
                if (operationsDict.TryGetValue(v.Difficulty, out OperationVO o ))
                {
                    o.Difficulty = v.Difficulty;
                    o.EndCooldownTime = v.EndCooldownTime;
                    o.IsCompleted = v.IsCompleted;
                    o.Name = v.Name;
                    o.PVEMapId = v.PVEMapId;
                    o.Reward = v.Reward;
                    o.Stars = v.Stars;
                    o.EnvironmentId = v.EnvironmentId;
                    o.Description = v.Description;
                    o.IsRefreshing = false;
                }
                else
                {
                    operationsDict[v.Difficulty] = v;
                }
            }
        }

        public IList<OperationVO> GetOperations()
        {
            var operations = new List<OperationVO>(operationsDict.Values);
            IComparer<OperationVO> OperationOrderClass = new OperationOrderingClass();
            operations.Sort(OperationOrderClass);
            return operations;
        }
    }

    public class OperationOrderingClass : IComparer<OperationVO>
    {
        public int Compare(OperationVO x, OperationVO y)
        {
            return x.Difficulty.CompareTo(y.Difficulty);
        }
    }
}
