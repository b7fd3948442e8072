/*
 * Reward row that shows a currency texture and the amount as "+ " followed by its ToFormattedPrice
 * text. visualTransform is public so callers can position or animate the row.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
    public class CurrencyLeftInfoItem : MonoBehaviour
    {
        public class Factory : Zenject.Factory<CurrencyLeftInfoItem> { }

        [SerializeField] RawImage currencyIcon;
        [SerializeField] RagnaUIText currencyRewardAmountLabel;

        public Transform visualTransform;

        public void Init(Texture image, int amount)
        {
            currencyRewardAmountLabel.text = "+ " + amount.ToFormattedPrice();
            currencyIcon.texture = image;
        }
    }
}
