/*
 * Wraps the TextMeshProUGUI on the same object. On Awake it italicizes fonts whose name contains
 * "Anton" when forceItalic is set, then replaces the text with the localized form of the
 * serialized key. The text, color and maxSize properties forward to the label, which the TextLabel
 * getter fetches when missing, so they work even before Awake runs.
 */
using UnityEngine;
using TMPro;
using BriroTia;
using System;

namespace BriroTia
{
/**
 * Use for labels that have text inside
 * */
[RequireComponent(typeof(TextMeshProUGUI))]
public class RagnaUIText : MonoBehaviour 
{
	[SerializeField]
	private Localization localizationValue;
	private TextMeshProUGUI textLabel;

	[SerializeField]
	private bool forceItalic = true; 

	private TextMeshProUGUI TextLabel
	{
		get
		{
			if(textLabel == null)
			{
				try
				{
					textLabel = this.GetComponent<TextMeshProUGUI>();
				}
				catch(Exception)
				{
					Debug.LogError(this+" "+gameObject.name+" Reference to null object");

				}
			}
			return textLabel;
		}
	}

	private void Awake()
	{
		textLabel = this.GetComponent<TextMeshProUGUI>();
		if (textLabel.font.name.Contains("Anton") && forceItalic)
		{
			textLabel.fontStyle = FontStyles.Italic;
		}
		Refresh();
	}

	public string text
	{
		get 
		{ 
			return TextLabel != null ? TextLabel.text : null;
		}
		set 
		{
			TextLabel.text = value;
		}
	}

	public Color color
	{
		get
		{
			return TextLabel.color;
		}

		set
		{
			TextLabel.color = value;
		}
	}

	public float maxSize
	{
		get
		{
			return TextLabel.fontSizeMax;
		}

		set
		{
			TextLabel.fontSizeMax = value;
		}
	}

	private void Refresh()
	{
		if (TextLabel != null)
		{
			// A null or empty key leaves the text authored on the component as it is.
			if (localizationValue.value != null && localizationValue.value != string.Empty)
				TextLabel.text = localizationValue.value.ToLocalizedString ();
		}
		else
		{
			Debug.LogError (gameObject.transform.parent.name);
		}
	}
}
}
