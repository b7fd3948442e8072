/*
 * An immutable description of one tutorial step. It holds a string id, its trigger and action
 * types, an action resource id, a target tag, a pause flag, its text and layout, an icon resource
 * id, an immediate flag, a minimum duration, a Vector3 map coordinate, and an analytics flag. All
 * thirteen fields are readonly and exposed only through getters. TutorialVO holds these in order
 * in its Steps list and tracks the current one by index. UnityEngine is imported for the Vector3
 * type.
 */
using System;
using UnityEngine;

namespace BriroTia
{
    public class TutorialStepVO
    {
        #region Fields

        private readonly string id;

        private readonly TutorialTriggerType trigger;

        private readonly TutorialActionType action;

        private readonly int actionresourceid;

        /// <summary>
        /// Kept as a plain string. No match against any tag is done here.
        /// </summary>
        private readonly string targettag;

        private readonly bool pausegame;

        private readonly string text;

        private readonly TutorialLayout layout;

        private readonly int iconresourceid;

        private readonly bool immediate;

        /// <summary>
        /// A float with no unit or lower bound fixed by this class.
        /// </summary>
        private readonly float minstepsduration;

        /// <summary>
        /// Vector3 is a struct, so the readonly field holds its own copy and the getter returns a
        /// copy. Callers cannot alter the stored coordinate through it.
        /// </summary>
        private readonly Vector3 mapcoordinate;

        private readonly bool loganalytics;
        #endregion

        #region Constructors

        /// <summary>
        /// Thirteen positional parameters. The bools pausegame, immediate and loganalytics, and the
        /// ints actionresourceid and iconresourceid, can be swapped without a compile error.
        /// </summary>
        public TutorialStepVO(string id, TutorialTriggerType trigger, TutorialActionType action, int actionresourceid, string targettag, bool pausegame, string text, TutorialLayout layout, int iconresourceid, bool immediate, float minstepsduration, Vector3 mapcoordinate, bool loganalytics)
        {
            this.id = id;
            this.trigger = trigger;
            this.action = action;
            this.actionresourceid = actionresourceid;
            this.targettag = targettag;
            this.pausegame = pausegame;
            this.text = text;
            this.layout = layout;
            this.iconresourceid = iconresourceid;
            this.immediate = immediate;
            this.minstepsduration = minstepsduration;
            this.mapcoordinate = mapcoordinate;
            this.loganalytics = loganalytics;
        }

        #endregion

        #region Properties

        public string Id
        {
            get
            {
                return id;
            }
        }

        public TutorialTriggerType Trigger
        {
            get
            {
                return trigger;
            }
        }

        public TutorialActionType Action
        {
            get
            {
                return action;
            }
        }

        public int ActionResourceId
        {
            get
            {
                return actionresourceid;
            }
        }

        public string TargetTag
        {
            get
            {
                return targettag;
            }
        }

        public bool PauseGame
        {
            get
            {
                return pausegame;
            }
        }

        public string Text
        {
            get
            {
                return text;
            }
        }

        public TutorialLayout Layout
        {
            get
            {
                return layout;
            }
        }

        public int IconResourceId
        {
            get
            {
                return iconresourceid;
            }
        }

        public bool Immediate
        {
            get
            {
                return immediate;
            }
        }

        public float MinStepsDuration
        {
            get
            {
                return minstepsduration;
            }
        }

        public Vector3 MapCoordinate
        {
            get
            {
                return mapcoordinate;
            }
        }

        public bool LogAnalytics
        {
            get
            {
                return loganalytics;
            }
        }
        #endregion
    }
}
