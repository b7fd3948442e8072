/*
 * Displays one stat row with an icon, a name, the current value and the difference to a next
 * value, and can animate the current value up to the next one. Init wraps the value in a
 * ReactiveProperty whose subscription rewrites the value label on every change. Once the value
 * reaches the next value, the subscription also shows or hides the difference label depending on
 * whether the difference was positive. ClimbStat tweens that property over one second with counter
 * sounds, and OnDestroy kills the tween and stops both sounds. SetStyle picks the background and
 * colours by the style index.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using DG.Tweening;
using Zenject;

namespace BriroTia
{
    public class BuildingStatsItem : MonoBehaviour
    {
        [Inject]
        AudioManager audioManager;

        public enum StatItemStyle
        {
            Panel,
            LevelUpScreen
        }

        readonly float STAT_CLIMBING_TIME = 1f;

        [SerializeField]
        RagnaUIText statNameLabel;
        [SerializeField]
        RagnaUIText statValueLabel;
        [SerializeField]
        RagnaUIText statNextValueLabel;
        [SerializeField]
        Image statIcon;
        [SerializeField]
        Image background;

        [SerializeField]
        Sprite[] backgrounds;
        [SerializeField]
        Color[] statNameLabelColors;
        [SerializeField]
        Color[] statValueLabelColors;
        [SerializeField]
        Color[] statNextValueLabelColors;

        ReactiveProperty<float> value;
        float nextValue;
        bool increment; // true if displaying an increment (e.g +10 attack)

        Tweener tweener;

        public void Init(Sprite statIcon, string StatName, float StatValue, float StatNextValue, bool displayUpgrade = false, bool integer = false)
        {
            value = new ReactiveProperty<float>();
            value.Value = StatValue;
            nextValue = StatNextValue;

            // A UniRx ReactiveProperty sends its current value on subscribe, so this callback runs
            // once before increment is computed below. The visibility set later in Init overrides
            // that first run.
            value.Subscribe(x =>
            {
                // The format "0" rounds to a whole number and "0.##" keeps up to two decimals, so
                // 2.5 shows as "2.5" and 3.0 shows as "3".
                statValueLabel.text = value.Value.ToString(integer ? "0" : "0.##");
                if (value.Value == nextValue)
                    statNextValueLabel.gameObject.SetActive(increment);

            }).AddTo(this);

            this.statIcon.sprite = statIcon;
            statNameLabel.text = StatName;
            statValueLabel.text = StatValue.ToString(integer ? "0" : "0.##");


            // For example, 40 now and 50 next gives 10, which counts as an increment. A drop or no
            // change shows the label only when displayUpgrade is set.
            var diff = StatNextValue - StatValue;
            increment = diff > 0;

            if (displayUpgrade || increment)
            {
                statNextValueLabel.gameObject.SetActive(true);
                statNextValueLabel.text = diff.ToSignedString(2);
            }
            else
            {
                statNextValueLabel.gameObject.SetActive(false);
            }

        }

        private void OnDestroy()
        {
            if (tweener != null)
            {
                tweener.Kill();
            }
            audioManager.StopSound(AudioList.HeroCounter);
            audioManager.StopSound(AudioList.HeroCounterAppear);

        }
        public void HideNextValue()
        {
            statNextValueLabel.gameObject.SetActive(false);
        }

        public bool IsSameNextValue()
        {
            return value.Value == nextValue;
        }

        public Tweener ClimbStat()
        {
            tweener.Kill();
            // Tweening the property rather than the label lets the subscription format each
            // frame's value and toggle the difference label when the value arrives. The tween is
            // returned so callers can chain rows or wait on them.
            tweener = DOTween.To(() => value.Value, x => value.Value = x, nextValue, STAT_CLIMBING_TIME)
                .OnStart(() => audioManager.PlaySound(AudioList.HeroCounter))
                .OnComplete(() =>
                {
                    audioManager.StopSound(AudioList.HeroCounter);
                    audioManager.PlaySound(AudioList.HeroCounterAppear);
                });

            return tweener;
        }

        public void SetStyle(StatItemStyle styleIndex)
        {
            // The enum's integer value indexes all four arrays, so each array needs an entry per
            // style: Panel is 0 and LevelUpScreen is 1.
            background.sprite = backgrounds[(int)styleIndex];
            statNameLabel.color = statNameLabelColors[(int)styleIndex];
            statValueLabel.color = statValueLabelColors[(int)styleIndex];
            statNextValueLabel.color = statNextValueLabelColors[(int)styleIndex];
        }

        public class Factory : Factory<BuildingStatsItem> { }
    }
}
