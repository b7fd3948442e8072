// Stand-in for TextMeshPro (TMPro): text components holding their text and settings, drawing nothing; not the real plug-in.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
	[Flags]
	public enum FontStyles { Normal = 0, Bold = 1, Italic = 2 }

	public class TMP_FontAsset : ScriptableObject
	{
	}

	public abstract class TMP_Text : MaskableGraphic
	{
		static TMP_FontAsset defaultFont;
		TMP_FontAsset fontAsset;

		public string text { get; set; } = "";
		public FontStyles fontStyle { get; set; }
		public float fontSizeMax { get; set; } = 72f;
		public TMP_FontAsset font
		{
			get
			{
				if (fontAsset == null)
				{
					if (defaultFont == null) { defaultFont = ScriptableObject.CreateInstance<TMP_FontAsset>(); defaultFont.name = "LiberationSans SDF"; }
					fontAsset = defaultFont;
				}
				return fontAsset;
			}
			set => fontAsset = value;
		}
	}

	public class TextMeshProUGUI : TMP_Text { }

	public class TextMeshPro : TMP_Text { }

	public class TMP_InputField : Selectable
	{
		string current = "";

		public int characterLimit { get; set; }
		public string text
		{
			get => current;
			set => current = value != null && characterLimit > 0 && value.Length > characterLimit ? value.Substring(0, characterLimit) : value ?? "";
		}
	}
}
