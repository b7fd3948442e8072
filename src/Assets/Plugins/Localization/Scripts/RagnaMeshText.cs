/*
 * Shows localized text on a world-space TextMeshPro and sets the draw order of its MeshRenderer.
 * Awake caches both components, applies the serialized sorting layer and order, then writes the
 * localized string once. The text, color and maxSize properties forward straight to the
 * TextMeshPro through a lazy getter, so callers can use them even before Awake has run.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


namespace BriroTia
{
    [RequireComponent(typeof(TextMeshPro))]
    public class RagnaMeshText : MonoBehaviour
    {
        [SerializeField] private Localization localizationValue;
        [SerializeField] private String sortingLayerName;
        [SerializeField] private Int32 sortingOrder;
        private TextMeshPro textLabel;
        private MeshRenderer meshRenderer;
        
        /// <summary>
        /// Looks the component up on first use, so a property called from another script's Awake
        /// still reaches the label.
        /// </summary>
        private TextMeshPro TextLabel
        {
            get
            {
                if (textLabel == null)
                {
                    textLabel = GetComponent<TextMeshPro>();
                }
                return textLabel;
            }
        }

        private void Awake()
        {
            textLabel = GetComponent<TextMeshPro>();
            meshRenderer = GetComponent<MeshRenderer>();
            if (meshRenderer != null)
            {
                // Layer and order decide where this text draws relative to other renderers, such
                // as sprites in the same layer.
                meshRenderer.sortingLayerName = sortingLayerName;
                meshRenderer.sortingOrder = sortingOrder;
            }
            
            Refresh();
        }

        public String text
        {
            get
            {
                if (TextLabel != null)
                {
                    return TextLabel.text;
                }
                return null;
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
        
        public Single maxSize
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
                // A null or empty key leaves the editor-set text unchanged; Refresh runs only from
                // Awake, so the text is set once.
                if (localizationValue.value != null && localizationValue.value != string.Empty)
                {
                    TextLabel.text = localizationValue.value.ToLocalizedString();
                }
            }
            else
            {
                Debug.LogError(transform.parent.name);
            }
        }


    }
}
