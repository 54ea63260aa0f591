// Stand-ins for the Amazon, Chartboost, Facebook and Unity ad networks: they never fill, and each
// request reports the matching "-no" event to MyAdRotator.
using UnityEngine;

namespace Elreno.Adrotator {

	internal abstract class NoFillNetwork : MonoBehaviour, INetwork {

		public bool isEnabled = true;
		public bool InterstitialLoaded;

		protected abstract string NetworkName { get; }

		public void SetEnabled(bool enabled) {
			isEnabled = enabled;
		}

		public void Init() {
		}

		public void CreateBanner() {
			MyAdRotator.current.OnAdEvent(NetworkName + "-no");
		}

		public void RequestInterstitial() {
			MyAdRotator.current.OnAdEvent(NetworkName + "-interstitial-no");
		}

		public void RequestVideo() {
			MyAdRotator.current.OnAdEvent(NetworkName + "-video-no");
		}

		public void HideBanner(bool hide) { }
		public void ShowInterstitial() { }
		public void ShowVideo() { }
		public void Destroy() { }
		public bool IsInterstitialReady() { return false; }
		public bool IsVideoReady() { return false; }
		public bool IsBannerEnabled() { return isEnabled; }
		public bool IsInterstitialEnabled() { return isEnabled; }
		public bool IsVideoEnabled() { return isEnabled; }
	}

	internal class AmazonAds : NoFillNetwork {
		public static AmazonAds current;
		protected override string NetworkName { get { return "amazon"; } }
		void Awake() { if (current == null) { current = this; } }
	}

	internal class ChartboostAds : NoFillNetwork {
		public static ChartboostAds current;
		protected override string NetworkName { get { return "chartboost"; } }
		void Awake() { if (current == null) { current = this; } }
	}

	internal class FacebookAds : NoFillNetwork {
		public static FacebookAds current;
		protected override string NetworkName { get { return "facebook"; } }
		void Awake() { if (current == null) { current = this; } }
	}

	internal class UnityAds : NoFillNetwork {
		public static UnityAds current;
		protected override string NetworkName { get { return "unity"; } }
		void Awake() { if (current == null) { current = this; } }
	}
}
