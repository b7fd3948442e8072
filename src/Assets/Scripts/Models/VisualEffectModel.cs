/*
 * Data model holding VisualEffectVO entries through the shared DataModel base.
 */
namespace BriroTia
{
    public class VisualEffectModel : DataModel<VisualEffectVO>
    {
    }
}
