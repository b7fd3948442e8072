/*
 * Displays one player unlock entry in a grid cell: an icon, a level label and an optional new
 * marker, with a Zenject factory for creating cells.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
    public class LevelUpPlayerUnlockGridItem : MonoBehaviour
    {
        [SerializeField] private RawImage icon;
        [SerializeField] private RagnaUIText  levelLabel;
        [SerializeField] private GameObject   newStructureGameObject;

        public void Init(Texture2D icon, string label, bool isNew)
        {
            this.icon.texture = icon;
            this.levelLabel.text = label;
            // Passing false hides the marker, so every call sets all three parts.
            this.newStructureGameObject.SetActive(isNew);
        }

        public class Factory : Factory<LevelUpPlayerUnlockGridItem>
        { }
    }
}
