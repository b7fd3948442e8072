/*
 * Stands in for the asset bundle manager when bundles are not in use: Init logs and at once fires
 * the injected ready signal, so startup goes on without loading anything. GetProgress always
 * reports 1, the manifest and download hooks do nothing, and both load methods only log an error.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using Zenject;

namespace BriroTia
{
/// <summary>
/// Do not use
/// </summary>
public class EditorAssetBundleManager : IAssetBundleManager
{

	[Inject]
	AssetBundleSignal.AssetBundleReadySignal assetBundleReadySignal;

	public EditorAssetBundleManager()
	{

	}

	public void Init()
	{
		Debug.Log("Using AssetBundle editor mode.");
		assetBundleReadySignal.Fire();
	}

	public UnityEngine.Object LoadAssetFromBundle<T>(string assetName, string bundleName, bool unloadBundle = false)
	{
		Debug.LogError("Can not use EditorAssetBundleManager at runtime !!!");
		return null;
	}

	public void OnManifestReceived(AssetBundleManifestVO manifestVO)
	{
	}
	public float GetProgress()
	{
		return 1f;
	}

	public void BeginDownload()
	{
	}

	public void LoadSceneFromBundle(string assetName, string bundleName)
	{
		Debug.LogError("Can not use EditorAssetBundleManager at runtime !!!");
	}
}
}
