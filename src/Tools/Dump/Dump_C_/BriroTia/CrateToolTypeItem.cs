/*
 * Crate entry that shows the token count as "x" plus TotalTokens, with the crate icon. DisplayText
 * works out reward ranges and card counts per rarity for the tooltip. It then sends them, with
 * this item's Id and world position, to OnClick, which must have a listener by then.
 */
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Zenject;
namespace BriroTia
{
    public class CrateToolTypeItem : MonoBehaviour
    {
        public class Factory : Zenject.Factory<CrateToolTypeItem> { }

        [Zenject.Inject] private GlobalResourcesManager globalResources;
        [Zenject.Inject] private HeroModel heroModel;

        [SerializeField] protected RagnaUIText itemName;
        [SerializeField] RawImage icon;
        public int Id { get; set; }
        public System.Action<int,ToolTipValues, Vector3>OnClick;

        CrateVO vo;
        ToolTipValues toolTipValues;
        public void Init(CrateVO vo)
        {
            this.vo = vo;
            itemName.text = "x"+vo.TotalTokens;
            icon.texture = globalResources.GetResourceById<Texture2D>(vo.IconId);
        }

        public void DisplayText()
        {
            // The rare, epic and legendary counts start from Rarities[0], [1] and [2], so Rarities
            // needs at least three entries.
            var totalTokens = vo.TotalTokens;
            var rare = vo.Rarities[0];
            var epic = vo.Rarities[1];
            var legend = vo.Rarities[2];

            // Each forced hero with an id above zero adds a full TotalTokens to its rarity's
            // count. Example: TotalTokens 10, Rarities [2,1,0] and one Epic forced hero give epic
            // = 1 + 10 = 11.
            foreach (var hero in vo.ForcedHeroes)
            {
                if (hero > 0 && heroModel.Get(hero).Rarity == HeroRarity.Rare)
                {
                    rare += vo.TotalTokens;
                }

                if (hero > 0 && heroModel.Get(hero).Rarity == HeroRarity.Epic)
                {
                    epic += vo.TotalTokens;
                }

                if (hero > 0 && heroModel.Get(hero).Rarity == HeroRarity.Legendary)
                {
                    legend += vo.TotalTokens;
                }
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(vo.SC1Reward[0].ToFormattedPrice());
            sb.Append(",");
            sb.Append(vo.SC1Reward[1].ToFormattedPrice());
            sb.Append(",");
            sb.Append(vo.SC2Reward[0].ToFormattedPrice());
            sb.Append(",");
            sb.Append(vo.SC2Reward[1].ToFormattedPrice());
            sb.Append(",");
            sb.Append(totalTokens);
            // Each rarity count is appended only when above zero, as totalTokens divided by that
            // count.
            if (rare > 0) { 
                sb.Append(",");
                sb.Append(rare > 0 ? totalTokens / rare: 0);           
            }
            if (epic > 0)
            {
                sb.Append(",");
                sb.Append(epic > 0 ? totalTokens / epic : 0);
            }
            if (legend > 0)
            {
                sb.Append(",");
                sb.Append(legend > 0 ? totalTokens / legend : 0);
            }
            // Index 0 of each reward array is the minimum and index 1 the maximum. They are stored
            // with plain ToString, not ToFormattedPrice.
            toolTipValues.sc1Minimum = vo.SC1Reward[0].ToString();
            toolTipValues.sc1Maximum = vo.SC1Reward[1].ToString();
            toolTipValues.sc2Minimum = vo.SC2Reward[0].ToString();
            toolTipValues.sc2Maximum = vo.SC2Reward[1].ToString();
            toolTipValues.totalCards = totalTokens.ToString();
            toolTipValues.rareCards = rare;
            toolTipValues.epicCards = epic;
            toolTipValues.legendaryCard = legend;
            OnClick(Id, toolTipValues,gameObject.transform.position);
        }
    }
}
