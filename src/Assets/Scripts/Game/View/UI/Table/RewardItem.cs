/*
 * Shows one crate reward as a type icon and an "x"-prefixed formatted amount.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
    public class RewardItem : MonoBehaviour
    {
        [SerializeField] private Image icon;
        [SerializeField] private Sprite[] rewardTypeIcons;
        [SerializeField] private RagnaUIText amountLabel;

        public void Init(CrateRewardVO vo)
        {
            // The sprite array must be ordered by the reward type's integer values, and a value
            // past its end throws IndexOutOfRangeException.
            icon.sprite = rewardTypeIcons[(int)vo.Type];
            amountLabel.text = "x" + vo.Amount.ToFormattedPrice();
        }

        public class Factory : Factory<RewardItem>
        { }
    }
}
