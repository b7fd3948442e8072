/*
 * Shows a label with a building's localized name and a level, placed at the building's position
 * shifted along z by zOffset. Buildings that carry both a SpawnHeroOffensiveComponent and a
 * BuildingAI show the hero level from that BuildingAI's VO instead of the building level. Init
 * hooks Remove to the hide-scout-informations signal, and Remove deactivates the label. OnDestroy
 * unhooks it.
 */
using UnityEngine;
using Zenject;
using System;

namespace BriroTia
{
    public class BuildingInformationItem : MonoBehaviour
    {
		[Inject] private UISignal.HideScoutInformations hideScoutInformations;

		[SerializeField]
		private RagnaMeshText descriptionLabel;
		[SerializeField]
		private RagnaMeshText levelLabel;
		[SerializeField]
		private float zOffset = 1f;

		private System.Action OnEndDisplay;

        public void Init(BuildingVO buildingVO, Transform buildingTransform)
        {
			// Only z is offset; x and y follow the building exactly.
			transform.position = new Vector3(buildingTransform.position.x, buildingTransform.position.y, buildingTransform.position.z + zOffset);

            descriptionLabel.text = buildingVO.BuildingTemplate.Name.ToLocalizedString();

            var spawnHeroOffensiveComponent = buildingTransform.GetComponent<SpawnHeroOffensiveComponent>();
            var buildingAI = buildingTransform.GetComponent<BuildingAI>();

            if (spawnHeroOffensiveComponent != null && buildingAI != null)
            {
                // The level comes from the BuildingAI's own VO, not from the buildingVO argument.
                levelLabel.text = buildingAI.BuildingVO.HeroLevel.ToString();
            }
            else
            {
                levelLabel.text = buildingVO.Level.ToString();
            }

            Initialize();
        }

		private void OnDestroy()
		{
			Dispose();
		}

		private void Initialize()
		{
			hideScoutInformations += Remove;
		}

		private void Dispose()
		{
			hideScoutInformations -= Remove;
		}

		public void Remove()
		{
			gameObject.SetActive(false);
		}

		public class Factory : Factory<BuildingInformationItem> { }
    }
}
