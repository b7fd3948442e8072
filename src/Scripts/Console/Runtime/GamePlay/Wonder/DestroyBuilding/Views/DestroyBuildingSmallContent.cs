/*
 * Small confirmation popup for removing a building. Init stores the slot and shows its template
 * icon and the localized remove label. RemoveBuilding passes that slot to OnDestroyClick when a
 * callback is set, then always hides the popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
	public class DestroyBuildingSmallContent : BasePopupContent
	{
		public override Popup Type { get { return Popup.Small; } }

		[SerializeField]
		RagnaUIText removeButton;
		[SerializeField]
		RawImage buildingIcon;

		[Inject]
		UISignal.HidePopupSignal hidePopupSignal;
		[Inject]
		GlobalResourcesManager globalResources;

		public Action<BuildingSlot> OnDestroyClick;
		BuildingSlot buildingSlot;

		public void Init(BuildingSlot buildingSlot)
		{
			this.buildingSlot = buildingSlot;
			buildingIcon.texture = globalResources.GetResourceById<Texture2D>(buildingSlot.BuildingVO.BuildingTemplate.IconId);
			removeButton.text = "RC_GENERAL_BUTTON_018".ToLocalizedString();
		}

		public void RemoveBuilding()
		{
			if (OnDestroyClick != null)
			{
				OnDestroyClick(buildingSlot);
			}
			hidePopupSignal.Fire(Popup.Small);
		}
	}

}
