/*
 * A BasePopup whose Type is Popup.Fullscreen.
 */
namespace BriroTia
{
	public class FullScreenPopup : BasePopup
	{
		public override Popup Type
		{
			get
			{
				return Popup.Fullscreen;
			}
		}
	}
}
