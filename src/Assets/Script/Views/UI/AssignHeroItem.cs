/*
 * Unity list entry for choosing a hero. It exposes its serialized icon, class image, selected and
 * unselected states, background, level label and already-assigned marker so another component can
 * fill them in. When clicked, it reports its HeroId through OnSelected.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
namespace BriroTia
{
	public class AssignHeroItem : MonoBehaviour
	{
		[SerializeField]
		private RawImage heroIcon;

		[SerializeField]
		private RawImage classImage;

		[SerializeField]
		private GameObject selected;

		[SerializeField]
		private GameObject unselected;

		[SerializeField]
		private Image background;

		[SerializeField]
		private TextMeshProUGUI levelText;

		[SerializeField]
		private GameObject alreadyAssigned;

		/// <summary>
		/// Set by whoever fills the entry; OnClick does nothing while it is null.
		/// </summary>
		public Action<int> OnSelected;

		/// <summary>
		/// Must be assigned before a click, or the callback receives the int default 0.
		/// </summary>
		public int HeroId
		{
			get;
			set;
		}

		public RawImage HeroIcon
		{
			get
			{
				return heroIcon;
			}
		}

		public RawImage ClassImage
		{
			get
			{
				return classImage;
			}
		}

		public GameObject Selected
		{
			get
			{
				return selected;
			}
		}

		public GameObject Unselected
		{
			get
			{
				return unselected;
			}
		}

		public Image Background
		{
			get
			{
				return background;
			}
		}

		public TextMeshProUGUI LevelText
		{
			get
			{
				return levelText;
			}
		}

		public GameObject AlreadyAssigned
		{
			get
			{
				return alreadyAssigned;
			}
		}

		public void OnClick()
		{
			if (OnSelected != null)
			{
				OnSelected(HeroId);
			}
		}
	}
}
