/*
 * Tabs numbered 1 (Shop) to 5 (Social); swipes step through them in this order.
 */
namespace BriroTia
{
	public enum TabName
	{
		Shop = 1,
		Heroes,
		Home,
		Colony,
		Social
	}
}
