/*
 * Response carrying the AssetBundleManifestVO from a manifest request; the manifest reference is
 * set once in the constructor and only read afterwards.
 */
namespace BriroTia
{
  public class AssetBundleManifestResponseVO : IServiceResponseVO
  {
    private readonly AssetBundleManifestVO manifest;

    public AssetBundleManifestResponseVO(AssetBundleManifestVO manifest)
    {
      this.manifest = manifest;
    }

    public AssetBundleManifestVO Manifest => manifest;
  }
}
