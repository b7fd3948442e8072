/*
 * Small list entry, created through the nested Zenject factory, that shows a hero's icon, rarity
 * frame, new badge and amount. Init fills every widget in one call, e.g. amount 5 shows "x5".
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
    public class HeroLeftInfoItem : MonoBehaviour {
        [SerializeField] RawImage heroIcon;
        [SerializeField] RagnaUIText totalAmountLabel;
        [SerializeField] Image rarityImage;
        [SerializeField] GameObject isNewIcon;

        public Transform visualTransform;

        public void Init(Texture heroIconTexture, Sprite rarity, int amount, bool isNew)
        {
            heroIcon.texture = heroIconTexture;
            totalAmountLabel.text = "x" + amount;
            rarityImage.sprite = rarity;
            isNewIcon.SetActive(isNew);
        }

        public class Factory : Factory<HeroLeftInfoItem> { }
    }
}
