/*
 * Downloads every item listed in the server model's asset bundle manifest, one after another, and
 * checks each response. Each URL is the manifest's base URL joined directly to the item URL, so
 * any separating slash must come from one of the two.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using UnityEngine.Networking;
using System.Xml.Serialization;

namespace BriroTia.Tests
{
	public class LoadAssetBundlesTest : MonoBehaviour
	{
		[Inject]
		private ServerModel serverModel;

		[RagnaTest]
		public IEnumerator LoadAssetBundle(TestsManager testsManager)
		{
			List<AssetBundleManifestItemVO> items = new List<AssetBundleManifestItemVO>(serverModel.Manifest.Items);
			string baseUrl = serverModel.Manifest.BaseUrl;
			float startTime = Time.realtimeSinceStartup;

			Caching.ClearCache();
			
			foreach (AssetBundleManifestItemVO item in items)
			{
				string uri = baseUrl + item.Url;
				Debug.Log("Dowloading : " + uri);
				UnityWebRequest request = UnityWebRequest.Get(uri);
				request.Send();
				while (!request.isDone )
				{
					yield return null;
				}
				testsManager.Assert(!request.isNetworkError, request.error);
				// 1000 bytes is not enough: a response of exactly 1000 bytes fails.
				testsManager.Assert(request.downloadedBytes > 1000, "Not enough data downloaded (not found ?) for item : " + item.Url);
			}
			yield return null;
		}
	}
}
