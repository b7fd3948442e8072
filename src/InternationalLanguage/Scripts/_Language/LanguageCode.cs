/*
 * Enumerates five language codes; declaration order fixes their integer values, with EN as 0.
 */
namespace BriroTia
{
	public enum LanguageCode
	{
		EN,
		FR,
		PT,
		ES,
		DE
	}
}
