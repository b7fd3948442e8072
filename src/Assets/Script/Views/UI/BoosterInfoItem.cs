/*
 * ShopInfoItem subtype adding only its own Zenject factory type.
 */
using Zenject;
namespace BriroTia
{
	public class BoosterInfoItem : ShopInfoItem
	{
		public new class Factory : Factory<BoosterInfoItem>
		{
			public Factory()
			{
			}
		}
	}
}
