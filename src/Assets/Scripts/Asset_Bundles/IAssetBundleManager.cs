/*
 * Contract for setting up bundle downloads and loading assets or scenes out of named bundles.
 */
namespace BriroTia
{
    public interface IAssetBundleManager
    {
        void Init();
        void BeginDownload();
        UnityEngine.Object LoadAssetFromBundle<T>(string assetName, string bundleName, bool unloadBundle = false);
        void LoadSceneFromBundle(string sceneName, string bundleName);
    }
}
