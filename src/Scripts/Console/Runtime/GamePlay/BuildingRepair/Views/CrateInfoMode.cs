/*
 * Display modes for crate info: a normal crate, confirming ads, or opening ads.
 */
namespace BriroTia
{
	public enum CrateInfoMode
	{
		NormalCrate,
		ConfirmAds,
		OpenAds
	}
}
