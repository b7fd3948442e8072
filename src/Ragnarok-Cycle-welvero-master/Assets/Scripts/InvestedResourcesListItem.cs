/*
 * Fills one result row with the Soft1 and Soft2 amounts invested and a new-best tag beside each.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
	public class InvestedResourcesListItem : MonoBehaviour
	{
		[Inject] public GlobalResourcesManager globalResourcesManager;

		public Text title;
		public Text greenResourcesLabel;
		public Text greenNewBestLabel;
		public Text purpleResourcesLabel;
		public Text purpleNewBestLabel;

		public void Init(ResourcesVO investedResources,  IList<bool> isBestResourcesScore)
		{
			title.text = "RC_GENERAL_PANEL_035".ToLocalizedString();

			// The flags are read by position: index 2 drives the green (Soft1) tag and index 3 the
			// purple (Soft2) one. Each is used only if the list is long enough, so a list of 3
			// entries can tag only the green label.
			var resourcesNumber  = isBestResourcesScore.Count - 1;

			greenResourcesLabel.text = investedResources.Get(ResourceType.Soft1).ToString();
			purpleResourcesLabel.text = investedResources.Get(ResourceType.Soft2).ToString();
			
			greenNewBestLabel.text = resourcesNumber >= 2 && isBestResourcesScore[2] ? "RC_GENERAL_PANEL_036".ToLocalizedString() : string.Empty;
			purpleNewBestLabel.text = resourcesNumber >= 3 && isBestResourcesScore[3] ? "RC_GENERAL_PANEL_036".ToLocalizedString() : string.Empty;
		}

		public class Factory : Factory<InvestedResourcesListItem> { }
	}
}
