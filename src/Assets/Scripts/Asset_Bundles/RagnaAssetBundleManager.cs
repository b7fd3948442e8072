/*
 * Resolves each bundle in the server manifest into an in-memory map from name to AssetBundle. For
 * each bundle it tries the copy shipped in streaming assets first, then Unity's version cache, and
 * otherwise queues a download. Init reads the base URL and runs Initialize as a coroutine. When
 * nothing is queued, Initialize fires the ready signal; otherwise it totals the queued sizes and
 * fires the download popup command. BeginDownload then runs ProceedToDownload, which fetches every
 * queued item through DownloadBundle and fires the ready signal. The load methods serve only
 * bundles already in the map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UniRx;
using Zenject;

namespace BriroTia
{
public class RagnaAssetBundleManager : IAssetBundleManager
{
    #region Fields

    [Inject]
    private AssetBundleSignal.AssetBundleReadySignal assetBundleReadySignal;

    [Inject]
    private ServerModel serverModel;

    [Inject]
    private ShowDownloadPopupCommand showDownloadPopupCommand;

    private string baseUrl;

    /// <summary>
    /// Keyed by the manifest item's Url, which is also used as the bundle name. Initialize and
    /// DownloadBundle add entries; LoadAssetFromBundle removes one when asked to unload.
    /// </summary>
    private Dictionary<string, AssetBundle> _loadedBundles = new Dictionary<string, AssetBundle>();

    /// <summary>
    /// Only the streaming-assets branch of Initialize advances this. The fallback branch leaves it
    /// at 0.
    /// </summary>
    private float progress;
    private string manifestName;

    /// <summary>
    /// Kept across calls so the local manifest bundle is read from disk once, even if Initialize
    /// runs again.
    /// </summary>
    private AssetBundle manifestBundle;
    

    /// <summary>
    /// Rebuilt by each Initialize run and walked by ProceedToDownload, so BeginDownload needs
    /// Initialize to have finished.
    /// </summary>
    private List<AssetBundleManifestItemVO> itemsToDownload;

    /// <summary>
    /// Created in Init, so DownloadBundle and any subscriber depend on Init having run first.
    /// </summary>
    public ReactiveProperty<UInt64> DownloadedBytes { get; private set; }
    public UInt64 TotalBytesToDownload { get; private set; }

    public int DowloadedFiles { get; private set; }
    public int TotalFileToDownload { get; private set; }

    #endregion

    public RagnaAssetBundleManager()
    {

    }

    public void Init()
    {
        // Name of the local manifest bundle file inside the streaming assets Bundles folder.
        manifestName = "Android";
        baseUrl = serverModel.Manifest.BaseUrl;

        this.DownloadedBytes = new ReactiveProperty<ulong>();


        CoroutineHelper.Instance.StartCoroutine(Initialize(serverModel.Manifest));
    }

    public IEnumerator Initialize(AssetBundleManifestVO manifestVO)
    {
        progress = 0;
        // Example: with 4 items step is 0.25. With no items, float division gives infinity rather
        // than throwing.
        float step = 1f / (float)manifestVO.Items.Count;


        string subPath = Path.Combine(Application.streamingAssetsPath, "Bundles");
        string uri = Path.Combine(subPath, manifestName);

        itemsToDownload = new List<AssetBundleManifestItemVO>();

        Debug.Log("Load local manifest at : " + uri);

        AssetBundleManifest manifest = null;
        // Unity's own manifest asset is stored inside this bundle under the fixed name
        // "AssetBundleManifest".
        if(manifestBundle == null)
            manifestBundle = AssetBundle.LoadFromFile(uri); // Note : This is assets in built-in data folder, not web folder.
        if (manifestBundle != null)
            manifest = manifestBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");


        // Without a local manifest, the fallback branch skips the streaming-assets check and goes
        // straight to the cache or the download queue.
        if (manifest != null)
        {
            string[] bundleNames = manifest.GetAllAssetBundles();

            for (int i = 0; i < manifestVO.Items.Count; i++)
            {
                progress += step;

                AssetBundleManifestItemVO item = manifestVO.Items[i];

                string bundleName = item.Url;

                // Bundles already in the map, for example from an earlier run, are left alone.
                if (!_loadedBundles.ContainsKey(bundleName))
                {
                    Hash128 localBundleHash = manifest.GetAssetBundleHash(bundleName);

                    // The local copy is used only if the local manifest lists the bundle and the
                    // server hash string equals the local hash string exactly. Any mismatch falls
                    // through to the cache check.
                    if (bundleNames.Contains(bundleName) && item.Hash == localBundleHash.ToString())
                    {
                        uri = Path.Combine(subPath, bundleName);
                        AssetBundle bundle = AssetBundle.LoadFromFile(uri);
                        _loadedBundles[bundleName] = bundle;

                        Debug.Log("use bundle :[" + bundleName + "] from streaming asset.");
                        yield return null;
                    }
                    else if (Caching.IsVersionCached(item.Url, Hash128.Parse(item.Hash)))
                    {
                        Debug.Log("Load from cache : " + item.Url);

                        // A request with the same hash is served from Unity's cache, and yielding
                        // on the started coroutine waits until the bundle is in the map.
                        yield return CoroutineHelper.Instance.StartCoroutine
                            (DownloadBundle(item.Url, Hash128.Parse(item.Hash)));
                    }
                    else
                    {
                        Debug.Log("Add bundle to download : " + item.Url);
                        itemsToDownload.Add(item);
                    }
                }

                progress += step;
            }
        }
        else
        {
            Debug.Log("path does not exist : " + uri);

            var allItems = new List<AssetBundleManifestItemVO>(manifestVO.Items);

            foreach (var item in allItems)
            {
                if (!_loadedBundles.ContainsKey(item.Url))
                {
                    if (Caching.IsVersionCached(item.Url, Hash128.Parse(item.Hash)))
                    {
                        yield return CoroutineHelper.Instance.StartCoroutine
                            (DownloadBundle(item.Url, Hash128.Parse(item.Hash)));
                    }
                    else
                    {
                        itemsToDownload.Add(item);
                    }
                }
            }
        }




        if (itemsToDownload.Count == 0)
        {
            assetBundleReadySignal.Fire();
        }
        else
        {
            TotalFileToDownload = itemsToDownload.Count;
            TotalBytesToDownload = 0;


            foreach (var item in itemsToDownload)
            {
                // Items with an empty Size add nothing to the total. A non-numeric Size makes
                // UInt64.Parse throw.
                if (!string.IsNullOrEmpty(item.Size))
                {
                    TotalBytesToDownload += UInt64.Parse(item.Size);
                }
            }
            // Example: 5,242,880 bytes / 1024 / 1024 = 5.00 once formatted with F2.
            float megabytesToDownload = ((float)TotalBytesToDownload / (float)1024 / (float)1024);
            // The localized string is a format string whose {0} receives the megabyte figure.
            showDownloadPopupCommand.Fire(string.Format(
                                            "RC_GENERAL_PANEL_245".ToLocalizedString(),
                                            megabytesToDownload.ToString("F2")));
        }
    }

    public float GetProgress()
    {
        return progress;
    }


    public void BeginDownload()
    {
        CoroutineHelper.Instance.StartCoroutine(ProceedToDownload());

    }

    IEnumerator ProceedToDownload()
    {
        // Recounted here so the counters match the queue built by the latest Initialize.
        TotalFileToDownload = itemsToDownload.Count;
        DowloadedFiles = 0;

        foreach (AssetBundleManifestItemVO item in itemsToDownload)
        {
            IEnumerator downloader = DownloadBundle(item.Url, Hash128.Parse(item.Hash));
            // Stepping the enumerator by hand spends one frame per step. DowloadedFiles then rises
            // once per item, whether or not its bundle loaded.
            while (downloader.MoveNext())
            {
                yield return null;
            }
            DowloadedFiles++;
        }

        Debug.Log("Total : " + DownloadedBytes.Value);

        // Fired after every queued item has been attempted, including any that failed.
        assetBundleReadySignal.Fire();
    }

    private IEnumerator DownloadBundle(string bundleName, Hash128 hash)
    {
        if (!_loadedBundles.ContainsKey(bundleName))
        {
            // Plain concatenation, so baseUrl must already end with a path separator.
            string uri = baseUrl + bundleName;

            Debug.Log("Dowloading : " + uri);

            UnityWebRequest request
                 = UnityWebRequestAssetBundle.GetAssetBundle(uri, hash, 0);
            AsyncOperation operation = request.Send();

            UInt64 previousDownloadedBytes = 0;

            while (!operation.isDone)
            {
                // Adds only the bytes received since the last frame. Example: readings of 300 then
                // 800 add 300, then 500.
                DownloadedBytes.Value += request.downloadedBytes - previousDownloadedBytes;
                previousDownloadedBytes = request.downloadedBytes;

                yield return null;
            }

            AssetBundle bundle = DownloadHandlerAssetBundle.GetContent(request);

            // A failed download is logged and not stored, so later loads from this bundle report
            // it as not loaded.
            if (bundle == null)
            {
                Debug.LogError("Could not load bundle : " + bundleName);
            }
            else
            {
                _loadedBundles[bundleName] = bundle;
            }
        }
    }


    public UnityEngine.Object LoadAssetFromBundle<T>(string assetName, string bundleName, bool unloadBundle = false)
    {
        if (string.IsNullOrEmpty(bundleName))
        {
            Debug.LogWarning("Bundle name is null for asset " + assetName);
            return null;
        }
        if (_loadedBundles.ContainsKey(bundleName))
        {
            // Loads by name, filtered to type T, and returns the result as a plain Object.
            var asset = _loadedBundles[bundleName].LoadAsset(assetName, typeof(T));

            if (unloadBundle)
            {
                Debug.Log("Unload bundle : " + bundleName);
                // Unload(false) keeps assets already loaded, so the returned asset stays usable.
                // Removing the entry makes later loads from this bundle fail until it is loaded
                // again.
                _loadedBundles[bundleName].Unload(false);

                _loadedBundles.Remove(bundleName);
            }
            return asset;

        }
        else
        {
            // GetHashCode tells manager instances apart in the log.
            Debug.LogError(string.Format("[{0}] is not loaded in memory - {1}", bundleName, GetHashCode()));
            return null;
        }
    }

    public void LoadSceneFromBundle(string sceneName, string bundleName)
    {
        if (string.IsNullOrEmpty(bundleName))
        {
            Debug.LogWarning("Bundle name is null for asset " + sceneName);
            return;
        }
        if (_loadedBundles.ContainsKey(bundleName))
        {
            // Only checks that the bundle is in the map; the scene itself is loaded by name and
            // added to the open scenes.
            SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
        }
        else
        {
            Debug.LogError(string.Format("[{0}] is not loaded in memory - {1}", bundleName, GetHashCode()));
        }
    }
}
}
