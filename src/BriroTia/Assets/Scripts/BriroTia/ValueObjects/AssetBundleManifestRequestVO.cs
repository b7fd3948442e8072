/*
 * Request for the asset bundle manifest, parameterised only by the Platform, which is fixed at
 * construction.
 */
namespace BriroTia
{
  public class AssetBundleManifestRequestVO : IServiceRequestVO
  {
    private readonly Platform platform;

    public AssetBundleManifestRequestVO(Platform platform)
    {
      this.platform = platform;
    }

    public Platform Platform => platform;
  }
}
