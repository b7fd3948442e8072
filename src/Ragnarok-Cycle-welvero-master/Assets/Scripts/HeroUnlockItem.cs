/*
 * List entry for a hero that shows its icon and rarity frame. The caller sets the entry's size
 * through the LayoutElement's preferred width and height.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
    public class HeroUnlockItem : MonoBehaviour {
        [SerializeField] RawImage heroIcon;
        [SerializeField] Image rarityImage;
        [SerializeField] LayoutElement layoutElement;

        public void Init(Texture heroIconTexture, Sprite rarity, float width, float height)
        {
            heroIcon.texture = heroIconTexture;
            rarityImage.sprite = rarity;
            layoutElement.preferredHeight = height;
            layoutElement.preferredWidth = width;
        }

        public void Clear()
        {
            heroIcon.texture = null;
            rarityImage.sprite = null;
        }

        public class Factory : Factory<HeroUnlockItem> { }

        /// <summary>
        /// Clear runs on despawn, so a pooled entry holds no texture or sprite from the hero it
        /// showed last.
        /// </summary>
        public class Pool : MemoryPool<HeroUnlockItem>
        {
            protected override void OnDespawned(HeroUnlockItem item)
            {
                base.OnDespawned(item);
                item.Clear();
            }
        }
    }
}
