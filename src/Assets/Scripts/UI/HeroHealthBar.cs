/*
 * Draws a health bar that follows a world object on the UI camera. Init binds it to an item's
 * IDefensiveComponent and an anchor transform, moving its event subscriptions over if the bar is
 * reused from the pool. Each frame Update projects the anchor through the main camera into UI
 * space, positions the bar there, and sets its value and threshold color. The bar hides at full or
 * zero health, or when the item is gone or inactive. Each received hit spawns a floating number
 * and flashes the bar white.
 */
using UnityEngine;
using Zenject;
using Zendenor;
using DG.Tweening;
using UnityEngine.UI;

namespace BriroTia
{
    public class HeroHealthBar : MonoBehaviour
    {
        [Inject]
        FloatingText.Pool floatingTextPool;

        public float minValue;
        public float maxValue;

        public UnityEngine.UI.Slider slider;
        public UnityEngine.UI.Image bar;
        public UnityEngine.UI.Image background;

        /// <summary>
        /// Tested from highest to lowest against the health ratio. At least five entries are
        /// required, matched to colors by index.
        /// </summary>
        public float[] healthThreshold;
        public Color[] colors;
        public RectTransform rectTransform;

        BaseItemAI item;
        IDefensiveComponent defensiveComponent;
        Transform target;
        Camera worldCamera;
        Camera UICamera;
        /// <summary>
        /// The current white flash. A new hit or the destruction event completes it early.
        /// </summary>
        Tweener tweener;
        /// <summary>
        /// The UI camera must sit on this transform's grandparent.
        /// </summary>
        void SetCameras()
        {
            worldCamera = Camera.main;
            UICamera = transform.parent.parent.gameObject.GetComponent<Camera>();
		}

        /// <summary>
        /// Removes the handlers from any previous component first, so a pooled bar reused for
        /// another item stops reacting to the old item's events. The item must have an
        /// IDefensiveComponent.
        /// </summary>
        public void Init(BaseItemAI item, Transform anchor)
        {
            SetCameras();

            if (defensiveComponent != null)
            {
                defensiveComponent.OnReceived -= DefensiveComponent_OnReceived;
                defensiveComponent.OnDestroyed -= DefensiveComponent_OnDestroyed;
            }

            this.item = item;
            defensiveComponent = item.GetComponent<IDefensiveComponent>();
            target = anchor;
            slider.value = maxValue;

            defensiveComponent.OnReceived += DefensiveComponent_OnReceived;
            defensiveComponent.OnDestroyed += DefensiveComponent_OnDestroyed;

            // For example, 50 of 100 gives 0.5 and the bar shows. Exactly full or exactly zero
            // hides it.
            float healthRatio = defensiveComponent.Amount / defensiveComponent.MaximumAmount;

            if (healthRatio == 1f || healthRatio == 0f)
            {
                slider.gameObject.SetActive(false);
            }
            else
            {
                slider.gameObject.SetActive(true);
            }
        }
        void Update()
        {
            if (item != null && target != null && item.gameObject.activeInHierarchy)
            {
                // The anchor goes from world to screen through the main camera, then from screen
                // into the UI camera's space, with z flattened to 0.
                Vector3 objPos = target.position;
                Vector3 position = worldCamera.WorldToScreenPoint(objPos);
                position = UICamera.ScreenToWorldPoint(position);
                transform.position = new Vector3(position.x, position.y, 0);

                float fillAmount = defensiveComponent.Amount / defensiveComponent.MaximumAmount;

                if (fillAmount == 1f || fillAmount == 0f)
                {
                    slider.gameObject.SetActive(false);
                }
                else
                {
                    slider.gameObject.SetActive(true);
                }

                if (fillAmount > healthThreshold[0])
                {
                    bar.color = colors[0];
                    background.color = colors[0];
                }
                else if (fillAmount > healthThreshold[1])
                {
                    bar.color = colors[1];
                    background.color = colors[1];
                }
                else if (fillAmount > healthThreshold[2])
                {
                    bar.color = colors[2];
                    background.color = colors[2];
                }
                else if (fillAmount > healthThreshold[3])
                {
                    bar.color = colors[3];
                    background.color = colors[3];
                }
                else if (fillAmount > healthThreshold[4])
                {
                    bar.color = colors[4];
                    background.color = colors[4];
                }

                slider.value = fillAmount;
            }
            else
            {
                // Hidden when the item is missing or inactive, or no anchor is set.
                slider.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Spawns a floating number at a (0,10) offset from this bar. Any running flash is
        /// completed before a new one replaces it. Each flash fades back toward colors[1].
        /// </summary>
        private void DefensiveComponent_OnReceived(object sender, ReceiverComponentEventArgs e)
        {
            FloatingText floatingText = floatingTextPool.Spawn();

            floatingText.Init(new Vector2(0, 10), transform, e.IssuedAmount, Vector3.one);

            if (tweener != null) 
	    {
                tweener.Complete();
            }
            tweener = bar.DOColor(Color.white, 0.05f).OnComplete(() =>
            {
                bar.DOColor(colors[1], 0.05f);
                tweener = null;
            });
        }

        /// <summary>
        /// Finishes any running flash when the item is destroyed.
        /// </summary>
        private void DefensiveComponent_OnDestroyed(object sender, System.EventArgs e)
        {
            if (tweener != null)
            {
                tweener.Complete();
            }
        }
        /// <summary>
        /// Removes the event handlers so the component does not call back into a destroyed bar.
        /// </summary>
        void OnDestroy()
        {
            if (defensiveComponent != null)
            {
                defensiveComponent.OnReceived -= DefensiveComponent_OnReceived;
                defensiveComponent.OnDestroyed -= DefensiveComponent_OnDestroyed;
            }
        }

        public class Factory : Factory<HeroHealthBar> { }
        /// <summary>
        /// Pooled by Zenject, which is why Init has to handle rebinding to a new item.
        /// </summary>
        public class Pool : MemoryPool<HeroHealthBar> { }
    }
}
