/*
 * Data model holding StoneVO entries through the shared DataModel base.
 */
namespace BriroTia
{
    public class StoneModel : DataModel<StoneVO>
    {
    }
}
