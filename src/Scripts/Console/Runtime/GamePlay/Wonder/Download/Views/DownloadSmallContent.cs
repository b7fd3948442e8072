/*
 * Prompts the player to download asset bundles and shows progress until they are ready. Injection
 * runs Init, which hides the slider and subscribes to the bundle-ready signal. OnContinueClick
 * requires a RagnaAssetBundleManager, subscribes to its downloaded byte count to drive the slider
 * and text, then starts the download. OnAssetBundleReady unsubscribes and hides the popup.
 */
using Zendenor;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
	public class DownloadSmallContent : BasePopupContent
	{
		public override Popup Type { get { return Popup.Small; } }

		[SerializeField]
		GameObject continueButton;
		[SerializeField]
		RagnaUIText label;
		[SerializeField]
		Slider slider;
		[SerializeField]
		RagnaUIText sliderText;

		[Inject]
		IAssetBundleManager assetBundleManager;
		[Inject]
		IAnalyticsManager analyticsManager;
		[Inject]
		AssetBundleSignal.AssetBundleReadySignal assetBundleReadySignal;
		[Inject]
		UISignal.HidePopupSignal hidePopupSignal;

		public void SetText(string message)
		{
			analyticsManager.LogEvent("Download_Bundles_Prompt");
			label.text = message;
		}

		[Inject]
		void Init()
		{
			slider.gameObject.SetActive(false);
			assetBundleReadySignal += OnAssetBundleReady;
		}

		public void OnContinueClick()
		{
			analyticsManager.LogEvent("Download_Bundles_Accept");

			RagnaAssetBundleManager manager = assetBundleManager as RagnaAssetBundleManager;
			if (manager == null)
			{
				Debug.LogError("Download prompt works only with remote bundles");
				return;
			}
			
			slider.gameObject.SetActive(true);
			label.text = "RC_GENERAL_PANEL_246".ToLocalizedString();
			// Converts bytes to megabytes, so 5,242,880 bytes shows as "5.00".
			float totalInMB = (float)manager.TotalBytesToDownload / 1024 / 1024;
			manager.DownloadedBytes.Subscribe(_ =>
			{
				ulong progress = 0;
				// A total of zero leaves progress at 0 instead of dividing. The percent is an
				// integer, so 1,500 of 4,000 bytes gives 37 and a slider value of 0.37.
				if (manager.TotalBytesToDownload > 0)
				{
					progress = (100 * manager.DownloadedBytes.Value / manager.TotalBytesToDownload);
				}
				slider.value = progress / 100f;
				float downloadedInMB = (float)manager.DownloadedBytes.Value / 1024 / 1024;
				sliderText.text = string.Format("RC_GENERAL_PANEL_247".ToLocalizedString(),
					downloadedInMB.ToString("F2"), totalInMB.ToString("F2"));
			})
			.AddTo(this);

			assetBundleManager.BeginDownload();
			continueButton.SetActive(false);
		}

		void OnAssetBundleReady()
		{
			assetBundleReadySignal -= OnAssetBundleReady;
			hidePopupSignal.Fire(Popup.Small);
		}
	}
}
