/*
 * Marker interface with no members, used only as a type tag.
 */
namespace BriroTia
{
    public interface IResourcesVO
    {
    }
}
