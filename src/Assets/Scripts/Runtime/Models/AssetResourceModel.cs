/*
 * Declares a DataModel over AssetResourceVO with no members of its own.
 */
namespace BriroTia {
    public class AssetResourceModel : DataModel<AssetResourceVO> {
    }
}
