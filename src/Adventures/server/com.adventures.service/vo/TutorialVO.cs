/*
 * Holds one tutorial scenario: its trigger type, an ordered list of TutorialStepVO, an index into
 * that list, a display flag with a key string, a string id, and a list of StatsOverrideVO. Only
 * the current step index can be written. Progress through the scenario is recorded by changing
 * that one int while the steps stay fixed.
 */
using System.Collections.Generic;

namespace BriroTia
{
    public class TutorialVO
    {

        #region Fields

        private readonly TutorialScenarioTriggerType scenariotrigger;

        /// <summary>
        /// No bounds are kept against Steps, and CurrentStepIndex accepts any int. Reading
        /// Steps[CurrentStepIndex] throws ArgumentOutOfRangeException when the index is negative or
        /// at least Steps.Count. For example, with 3 steps the valid indexes are 0 to 2.
        /// </summary>
        private int currentstepindex;

        private readonly List<TutorialStepVO> steps;

        private readonly bool showfakecycledisplay;

        private readonly string fakecycledisplaylockey;

        private readonly string id;

        /// <summary>
        /// The caller's list is stored by reference. The field is readonly, but anyone holding the
        /// list can still add or remove entries.
        /// </summary>
        private readonly List<StatsOverrideVO> statsoverrides;

        #endregion

        #region Constructors

        public TutorialVO(TutorialScenarioTriggerType scenariotrigger, int currentstepindex, List<TutorialStepVO> steps, bool showfakecycledisplay, string fakecycledisplaylockey, string id, List<StatsOverrideVO> statsoverrides)
        {
            this.scenariotrigger = scenariotrigger;
            this.currentstepindex = currentstepindex;
            this.steps = steps;
            this.showfakecycledisplay = showfakecycledisplay;
            this.fakecycledisplaylockey = fakecycledisplaylockey;
            this.id = id;
            this.statsoverrides = statsoverrides;
        }

        #endregion

        #region Properties

        public TutorialScenarioTriggerType ScenarioTrigger
        {
            get
            {
                return scenariotrigger;
            }
        }

        public int CurrentStepIndex
        {
            get
            {
                return currentstepindex;
            }
            set
            {
                currentstepindex = value;
            }
        }

        public List<TutorialStepVO> Steps
        {
            get
            {
                return steps;
            }
        }

        public bool ShowFakeCycleDisplay
        {
            get
            {
                return showfakecycledisplay;
            }
        }

        public string FakeCycleDisplayLocKey
        {
            get
            {
                return fakecycledisplaylockey;
            }
        }

        public string Id
        {
            get
            {
                return id;
            }
        }

        public List<StatsOverrideVO> StatsOverrides
        {
            get 
            {
                return statsoverrides;
            }
        }
        #endregion
    }
}
