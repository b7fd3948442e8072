/*
 * Data model holding RarityVO entries through the shared DataModel base.
 */
namespace BriroTia
{
    public class RarityModel : DataModel<RarityVO>
    {
    }
}
