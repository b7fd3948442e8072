/*
 * Immutable entry of an asset bundle manifest, holding its url, hash and size as strings; Size is
 * not parsed into a number here.
 */
namespace BriroTia
{
  public class AssetBundleManifestItemVO
  {
    private readonly string url;
    private readonly string hash;
    private readonly string size;

    public AssetBundleManifestItemVO(string url, string hash, string size)
    {
      this.url = url;
      this.hash = hash;
      this.size = size;
    }

    public string Url => url;
    public string Hash => hash;
    public string Size => size;
  }
}
