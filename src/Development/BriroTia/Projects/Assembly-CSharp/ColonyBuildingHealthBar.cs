/*
 * Keeps a slider over a building's anchor point and repositions it each LateUpdate by projecting
 * the anchor through the given camera straight into screen coordinates. Refresh shows the slider
 * only when that camera's GameObject is active and the health ratio is neither full nor empty. A
 * zero maximum is treated as empty.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Zendenor;
using Zenject;

namespace BriroTia
{
    public class ColonyBuildingHealthBar : MonoBehaviour
    {
        [SerializeField]
        private Slider slider;

        private Camera worldCamera;
        private IDefensiveComponent defensiveComponent;
        private Transform target;

        public void Init(IDefensiveComponent building, Transform healthBarAnchor, Camera camera)
        {
            defensiveComponent = building;
            worldCamera = camera;
            target = healthBarAnchor;

            Refresh();
        }

        private void Refresh()
        {
            var isBuildingActive = worldCamera.gameObject.activeInHierarchy;
            // A zero maximum maps to 0, which hides the bar instead of dividing by zero.
            var amount = defensiveComponent.MaximumAmount == 0 ? 0 : defensiveComponent.Amount / defensiveComponent.MaximumAmount;
            var isValueInactive = amount == 1 || amount == 0;

            slider.gameObject.SetActive(isBuildingActive && !isValueInactive);
            slider.value = amount;
        }

        private void LateUpdate()
        {
            if (defensiveComponent != null && target != null && worldCamera != null)
            {
                var worldPosition = target.position;
                var screenPosition = worldCamera.WorldToScreenPoint(worldPosition);

                // The screen point is used as the position as is, with no conversion through a UI
                // camera, and z is set to 0.
                transform.position = new Vector3(screenPosition.x, screenPosition.y, 0f);
                // Refreshing every frame keeps the slider value and visibility in step with damage
                // without any event subscription.
                Refresh();
            }
        }

        public class Factory : Factory<ColonyBuildingHealthBar> { }
    }
}
