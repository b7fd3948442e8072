/*
 * Bundles tooltip values: sc1 and sc2 minimum and maximum texts, the total card count as text, and
 * counts of rare, epic and legendary cards.
 */
namespace BriroTia
{
	public struct ToolTipValues
	{
		public string sc1Minimum;
		public string sc1Maximum;
		public string sc2Minimum;
		public string sc2Maximum;
		public string totalCards;
		public int rareCards;
		public int epicCards;
		public int legendaryCard;
	}
}
