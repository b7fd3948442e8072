/*
 * Groups the manifest items with a base url. The list passed in is stored as is, not copied, so
 * later changes to it show through Items.
 */
using System.Collections.Generic;

namespace BriroTia
{
  public class AssetBundleManifestVO
  {
    private readonly List<AssetBundleManifestItemVO> items;
    private readonly string baseurl;

    public AssetBundleManifestVO(List<AssetBundleManifestItemVO> items, string baseurl)
    {
      this.items = items;
      this.baseurl = baseurl;
    }

    public List<AssetBundleManifestItemVO> Items => items;
    public string BaseUrl => baseurl;
  }
}
