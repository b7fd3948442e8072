/*
 * Keeps a health slider over a world object on a UI canvas. Init finds the cameras and stores the
 * target and its health component. LateUpdate then reprojects the target each frame and updates
 * the slider. The bar hides itself when health is full, empty, inactive or missing.
 */
using Zendenor;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
	public class GeneralHealthBar : MonoBehaviour
	{
		[Header("Others Settings")]
		public int SLIDER_SPEED = 2;

		[Header("Health Settings")]
		public float minHealthValue;
		public float maxHealthValue;
		public Slider sliderHealth;
		public Image barHealth;
		public Color[] colorsHealth;

		Transform target;
		Camera worldCamera;
		Camera UICamera;
		IDefensiveComponent defensiveComponent;

		/// <summary>
		/// The UI camera is read from the bar's grandparent, so the bar must sit two levels under a
		/// Camera object, or the later projection fails.
		/// </summary>
		private void SetCameras()
		{
			worldCamera = Camera.main;
			var parent = this.transform.parent.parent;
			UICamera = parent.gameObject.GetComponent<Camera>();
		}

		public void Init(Transform transform, IDefensiveComponent defensiveComponent)
		{
			SetCameras();
			target = transform;
			// LateUpdate overwrites this value with the health ratio on its next run.
			sliderHealth.value = maxHealthValue;
			this.defensiveComponent = defensiveComponent;
			float ratio = defensiveComponent.Amount/defensiveComponent.MaximumAmount;
			if (ratio == 1f || ratio == 0f)
			{
				sliderHealth.gameObject.SetActive(false);
			}
			else
			{
				sliderHealth.gameObject.SetActive(true);
			}
		}

		private void LateUpdate()
		{
			if (target != null && defensiveComponent != null)
			{
				Vector3 targetPos = target.transform.position;
				// The target is converted from world to screen space with the main camera, then
				// back to world space through the UI camera, and z is flattened to 0.
				Vector3 position = worldCamera.WorldToScreenPoint(targetPos);
				position = UICamera.ScreenToWorldPoint(position);
				this.transform.position = new Vector3(position.x, position.y, 0f);
				float ratio = defensiveComponent.Amount/defensiveComponent.MaximumAmount;
                // Full health (ratio 1) and zero health (ratio 0) both hide the slider.
                if (ratio == 1f || ratio == 0f || !defensiveComponent.gameObject.activeSelf)
                {
                    sliderHealth.gameObject.SetActive(false);
                }
                else
                {
                    sliderHealth.gameObject.SetActive(true);
                }
                // Index 1 is used every frame, so colorsHealth needs at least two entries.
                barHealth.color = this.colorsHealth[1];
                sliderHealth.value = ratio;
			}
			else
			{
				sliderHealth.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// An empty subclass of Zenject's Factory, used as the type for binding and creating health
		/// bars.
		/// </summary>
		public class Factory : Factory<GeneralHealthBar>
		{
			
		}
	}
}
