/*
 * Keeps a health bar in screen space over a building. Init binds the bar to the building's
 * defensive component and an anchor transform, subscribes to that component's received and
 * destroyed events, and sets whether the bar starts visible. Each LateUpdate projects the anchor
 * through the main camera into the UI camera's space, moves the bar there and refreshes the
 * slider. The slider is hidden at full health, at empty health and when the maximum is zero. Each
 * received event spawns a pooled floating text and flashes the bar white and back. The destroyed
 * event completes any running flash and drops both subscriptions.
 */
using Zendenor;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
    public class BuildingHealthBar : MonoBehaviour
    {
        [Inject]
        FloatingText.Pool floatingTextPool;

        public float minValue;
        public float maxValue;
        public Slider slider;
        public Image bar;
        public Image background;
        public Color[] colors;
        public RectTransform rectTransform;

        private BaseItemAI item;
        private IDefensiveComponent defensiveComponent;
        private Transform target;
        private Camera worldCamera;
        private Camera UICamera;
        private Tweener tweener;

        void SetCameras() 
        {
            worldCamera = Camera.main;
            // The UI camera is taken from this bar's grandparent, so the bar must sit two levels
            // below the GameObject that carries that camera. Otherwise UICamera is null and the
            // projection in LateUpdate throws.
            UICamera = transform.parent.parent.gameObject.GetComponent<Camera>();
        }

        public void Init(BaseItemAI item, Transform healthBarAnchor)
        {
            // Clearing the tween reference lets a reused bar start with no flash left to complete.
            tweener = null;

            SetCameras();

            this.item = item;

            defensiveComponent = item.GetComponent<IDefensiveComponent>();
            defensiveComponent.OnReceived += DefensiveComponent_OnReceived;
            defensiveComponent.OnDestroyed += DefensiveComponent_OnDestroyed;
            
            target = healthBarAnchor;

            slider.value = maxValue;

            if (defensiveComponent.MaximumAmount == 0)
            {
                slider.gameObject.SetActive(false);
            }
            else
            {
                // A ratio of 1 means full health and 0 means empty, and both hide the slider. Only
                // a damaged building that still has health shows a bar.
                var amount = defensiveComponent.Amount / defensiveComponent.MaximumAmount;

                if (amount == 1 || amount == 0)
                {
                    slider.gameObject.SetActive(false);
                }
                else
                {
                    slider.gameObject.SetActive(true);
                }
            }

            // Both images start in the second palette colour, which is also the colour each flash
            // returns to.
            bar.color = colors[1];
            background.color = colors[1];
        }

        private void DefensiveComponent_OnDestroyed(object sender, System.EventArgs e)
        {
            if (tweener != null)
            {
                tweener.Complete();
            }

            defensiveComponent.OnReceived -= DefensiveComponent_OnReceived;
            defensiveComponent.OnDestroyed -= DefensiveComponent_OnDestroyed;
        }

        private void DefensiveComponent_OnReceived(object sender, ReceiverComponentEventArgs e)
        {
            FloatingText floatingText = floatingTextPool.Spawn();
            floatingText.Init(new Vector2(0, 10), transform, e.IssuedAmount, Vector3.one);

            if (tweener != null)
            {
                tweener.Complete();
            }

            // Flashes to white over 0.05 s, then fades back over 0.05 s. The reference is cleared
            // on completion so the next hit knows no flash is pending.
            tweener = bar.DOColor(Color.white, 0.05f).OnComplete(() => { bar.DOColor(colors[1], 0.05f); tweener = null; });
        }

        private void LateUpdate()
        {
            if (item != null && target != null && item.gameObject.activeInHierarchy) 
            { 
                var worldPosition = target.position;
                var screenPosition = worldCamera.WorldToScreenPoint(worldPosition);
                // Turns the screen point into the UI camera's world space so the bar lines up with
                // the anchor on a canvas drawn by that camera. Z is then flattened to 0.
                screenPosition = UICamera.ScreenToWorldPoint(screenPosition);

                transform.position = new Vector3(screenPosition.x, screenPosition.y, 0f);

                if (defensiveComponent.MaximumAmount == 0)
                {
                    slider.gameObject.SetActive(false);
                }
                else
                {
                    var amount = defensiveComponent.Amount / defensiveComponent.MaximumAmount;

                    if (amount == 1 || amount == 0)
                    {
                        slider.gameObject.SetActive(false);
                    }
                    else
                    {
                        slider.gameObject.SetActive(true);
                    }

                    // The slider takes the ratio even while hidden, so it is already correct when
                    // it next becomes visible.
                    slider.value = amount;
                }
            }
            else
            {
                // Hides the bar before Init runs and once the item or anchor is gone or the item
                // is inactive.
                slider.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// These are the Zenject factory and memory pool types used to create and reuse bars.
        /// </summary>
        public class Factory : Factory<BuildingHealthBar> { }
        public class Pool : MemoryPool<BuildingHealthBar> { }
    }
}
