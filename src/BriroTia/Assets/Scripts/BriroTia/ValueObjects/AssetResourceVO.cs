/*
 * Immutable description of one loadable asset: its id, path, AssetResourcesType and bundle name,
 * all set once by the constructor. The Id property lets it be handled as an IIdentifiableItemVO.
 */
namespace BriroTia
{
  public class AssetResourceVO : IIdentifiableItemVO
  {
    private readonly int id;
    private readonly string path;
    private readonly AssetResourcesType type;
    private readonly string bundlename;

    public AssetResourceVO(int id, string path, AssetResourcesType type, string bundlename)
    {
      this.id = id;
      this.path = path;
      this.type = type;
      this.bundlename = bundlename;
    }

    #region IVO
    public int Id => id;
    public string Path => path;
    public AssetResourcesType Type => type;
    public string BundleName => bundlename;
    #endregion
  }
}
