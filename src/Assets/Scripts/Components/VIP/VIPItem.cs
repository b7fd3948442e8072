/*
 * Unity component for one VIP perk entry, with injected game data and resources, a serialized
 * image and description label, and a Zenject factory.
 */
using Zenject;

using UnityEngine;
using UnityEngine.UI;

namespace BriroTia
{
	public class VIPItem : MonoBehaviour
	{
		[Inject] private GameDataModel gameDataModel;
		[Inject] private GlobalResourcesManager globalResources;

		[SerializeField] private RawImage itemImage;
		[SerializeField] private RagnaUIText perkDescriptionLabel;

		public void Init()
		{

		}

		public class Factory : Factory<VIPItem>
		{

		}
	}
}
