/*
 * Shows fading range rings around a selected building, using two projector pairs that take turns.
 * SetTargetAndRange fades out the pair in use, takes the next pair from a two-item queue, sizes it
 * from the building's ranges and fades it in, so one pair can fade out while the other fades in.
 * The Appear and Disappear coroutines fade by changing a shader opacity value shared by both
 * projectors of a pair. Update keeps each visible pair on its target.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace BriroTia
{
    public class RangeIndicatorComponent : MonoBehaviour
    {
        private const string shaderProperty = "_Opacity";

        private enum Phase { disapearing, appearing, }

        [SerializeField]
        private Transform transformIndicator1 = null;
        [SerializeField]
        private Projector deadRangeIndicator1 = null;
        [SerializeField]
        private Projector rangeIndicator1 = null;

        [SerializeField]
        private Transform transformIndicator2 = null;
        [SerializeField]
        private Projector deadRangeIndicator2 = null;
        [SerializeField]
        private Projector rangeIndicator2 = null;

        private Indicator indicator1;
        private Indicator indicator2;
        private Indicator currentIndicator;

        /// <summary>
        /// Round-robin of the two indicators: each call dequeues the front and requeues it at the
        /// back, so successive calls alternate between indicator1 and indicator2.
        /// </summary>
        private Queue<Indicator> indicators;

        private void Awake()
        {
            this.indicator1 = new Indicator(this.transformIndicator1, this.rangeIndicator1, this.deadRangeIndicator1);
            this.indicator2 = new Indicator(this.transformIndicator2, this.rangeIndicator2, this.deadRangeIndicator2);
            this.indicators = new Queue<Indicator>();
            indicators.Enqueue(this.indicator1);
            indicators.Enqueue(this.indicator2);
        }

        private void Update()
        {
            this.indicator1.Update();
            this.indicator2.Update();
        }

        public void SetTargetAndRange(BuildingSlot slot)
        {
            // Fades out the previous indicator; on the first call there is none, so nothing
            // happens.
            TurnOff();
            this.currentIndicator = indicators.Dequeue();
            // Traps with at least two detection ranges and two attack ranges show
            // DetectionRange[1] as the inner ring and AttackRange[1] as the outer ring. Every
            // other building uses AttackRange as it stands.
            IList<float> ranges = (slot.BuildingVO.Type & BuildingType.Trap) == BuildingType.Trap && slot.BuildingVO.AttackRange.Count > 1 && slot.BuildingVO.DetectionRange.Count > 1 ?
                new List<float>{ slot.BuildingVO.DetectionRange[1], slot.BuildingVO.AttackRange[1] } :
                slot.BuildingVO.AttackRange;
            this.currentIndicator.SetTargetAndRange(slot.transform, ranges, slot.BuildingVO.BuildingTemplate.Size / 2);
            this.StartCoroutine(Appear(this.currentIndicator));
            indicators.Enqueue(this.currentIndicator);
        }

        public void TurnOff()
        {
            if(this.currentIndicator != null)
                this.StartCoroutine(Disappear(this.currentIndicator));
        }

        private IEnumerator Appear(Indicator indicator)
        {
            indicator.phase = Phase.appearing;
            // The loop ends when the value reaches 1, or when Disappear starts on the same
            // indicator and changes its phase.
            while (indicator.phase == Phase.appearing)
            {
                float value = indicator.GetCurrentValue();
                if (value >= 1)
                {
                    indicator.SetValue(1);
                    break;
                }
                // Opacity rises by twice the frame time, so a fade from 0 to 1 takes about half a
                // second.
                indicator.SetValue(value + Time.deltaTime * 2);
                yield return new WaitForEndOfFrame();
            }
        }

        private IEnumerator Disappear(Indicator indicator)
        {
            indicator.phase = Phase.disapearing;
            while (indicator.phase == Phase.disapearing)
            {
                float value = indicator.GetCurrentValue();
                if (value <= 0)
                {
                    indicator.SetValue(0);
                    // The projectors are switched off only once fully transparent; if Appear
                    // interrupts the fade, they stay on.
                    indicator.Disable();
                    break;
                }
                indicator.SetValue(value - Time.deltaTime * 2);
                yield return new WaitForEndOfFrame();
            }
        }

        /// <summary>
        /// A pair of projectors, an inner dead range and an outer range, plus a transform that
        /// follows a target. Opacity is read from the range material and written to both materials.
        /// </summary>
        private class Indicator
        {
            private Projector range;
            private Projector deadRange;
            private Transform transform;
            private Transform target;
            public Phase phase;

            public Indicator(Transform transform, Projector range, Projector deadRange)
            {
                this.range = range;
                this.deadRange = deadRange;
                this.transform = transform;
            }

            public void Update()
            {
                // An indicator that is fading out stays where it was instead of following the
                // building.
                if (target != null && phase != Phase.disapearing)
                {
                    transform.position = target.position;
                }
            }

            public void Enable()
            {
                this.range.enabled = true;
                this.deadRange.enabled = true;
            }

            public void Disable()
            {
                this.range.enabled = false;
                this.deadRange.enabled = false;
            }

            public float GetCurrentValue()
            {
                return range.material.GetFloat(shaderProperty);
            }

            public void SetValue(float value)
            {
                range.material.SetFloat(shaderProperty, value);
                deadRange.material.SetFloat(shaderProperty, value);
            }

            public void SetTargetAndRange(Transform target, IList<float> ranges, float sizeOffset)
            {
                this.target = target;
                // Needs at least a minimum and a maximum range; with fewer entries both projectors
                // are disabled.
                if (ranges.Count > 1)
                {
                    this.Enable();
                    float minRange = ranges[0];
                    float maxRange = ranges[1];
                    // A zero range stays 0; otherwise half the building size is added, e.g. ranges
                    // 2 and 6 with size 4 give projector sizes 4 and 8.
                    range.orthographicSize = maxRange == 0 ? 0f : maxRange + sizeOffset;
                    deadRange.orthographicSize = minRange == 0 ? 0f : minRange + sizeOffset;
                }
                else
                {
                    this.Disable();
                }
                transform.position = target.position;
            }
        }

    }
}
