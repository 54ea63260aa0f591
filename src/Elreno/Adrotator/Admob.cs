/*
 * Wraps the Google Mobile Ads banner, interstitial and rewarded video objects behind INetwork, so
 * MyAdRotator can drive it like the other networks. Requests carry the configured test devices.
 * Load, failure and reward callbacks are forwarded to MyAdRotator.current as string events such as
 * admob-yes or admob-interstitial-no, which the rotator uses to pick the next network. The
 * isEnabled flag, set by AdRotatorConfig, gates banner creation and the answers of the
 * Is...Enabled methods.
 */
using UnityEngine;

using GoogleMobileAds.Api;

namespace Elreno.Adrotator {
	internal class Admob : MonoBehaviour, INetwork {
		
		private BannerView bannerView;
		private InterstitialAd interstitial;
		private RewardBasedVideoAd rewardVideo;

		public bool isEnabled = true;
		public string[] TestDevices = new string[]{};

		private bool rewardVideoInit = false;

		public static Admob current = null;

		/// <summary>
		/// Only the first instance becomes current.
		/// </summary>
		private void Awake() {
			if (current == null) {
				current = this;
			}
		}

		public string GetName() {
			return "admob";
		}
		
		public void SetEnabled(bool enabled) {
			isEnabled = enabled;
		}
		
		public void Init() {
		}

		// public methods

		public void CreateBanner() {

			// check if ads disabled
			if (!isEnabled) {
				// A disabled network reports a banner failure, so the rotator moves on to the next
				// banner network after its one-second wait.
				MyAdRotator.current.OnAdEvent ("admob-no");
				return;
			}

			// The view is created once and reused; later calls only request a new ad. Its position
			// is read from BannerAlign at creation, so a changed alignment applies only after the
			// banner is destroyed and built again.
			if (bannerView == null) {
				
				//create banner
				bannerView = new BannerView(AdRotatorAdSettings.Admob_Android_Banner_Id, AdSize.SmartBanner, GetPosition());

				// add events handlers
				bannerView.OnAdLoaded += OnBannerLoaded;
				bannerView.OnAdFailedToLoad += OnBannerFailed;

			}
		
			// request banner ad
			Refresh ();
		}
		
		/// <summary>
		/// Does nothing until CreateBanner has built the view.
		/// </summary>
		public void Refresh() {
			if (bannerView != null) {
				AdRequest request = new AdRequest.Builder().Build();
				
				for (int i = 0; i < TestDevices.Length; i++) {
					request.TestDevices.Add (TestDevices[i]);
				}
				
				bannerView.LoadAd(request);
			}
		}

		public void DestroyBanner() {
			if (bannerView != null) {
				bannerView.Destroy();
				bannerView = null;
			}
		}
		
		/// <summary>
		/// Hiding destroys the view, so the next CreateBanner builds a new one; passing false does
		/// nothing.
		/// </summary>
		public void HideBanner(bool hide) {
			if (hide) {
				DestroyBanner();
			}
		}

		public void RequestInterstitial() {
			
			// A loaded interstitial is kept rather than replaced.
			if (IsInterstitialReady()) {
				return;
			}
			
			// An earlier ad object that is not ready is destroyed before a new one with its own
			// handlers takes its place.
			if (interstitial != null) {
				interstitial.Destroy();
			}

			interstitial = new InterstitialAd(AdRotatorAdSettings.Admob_Android_Interstitial_Id);
		
			interstitial.OnAdLoaded += OnInterstitialLoaded;
			interstitial.OnAdFailedToLoad += OnInterstitialFailed;
			
			// Create an empty ad request.
			AdRequest request = new AdRequest.Builder().Build();
			
			for (int i = 0; i < TestDevices.Length; i++) {
				request.TestDevices.Add (TestDevices[i]);
			}
			
			// Load the interstitial with the request.
			interstitial.LoadAd(request);
			
		}
		
		public void ShowInterstitial() {

			if (IsInterstitialReady()) {
				interstitial.Show();
			}
			
		}
		
		public bool IsInterstitialReady() {

			if (interstitial == null) {
				return false;
			}

			return interstitial.IsLoaded();
			
		}

		public void RequestVideo() {

			if (IsVideoReady()) {
				return;
			}
			
			// RewardBasedVideoAd.Instance is a shared singleton, so handlers are attached only on
			// the first request; attaching them again would deliver each event more than once.
			if (rewardVideoInit == false) {
				rewardVideoInit = true;

				rewardVideo = RewardBasedVideoAd.Instance;
				rewardVideo.OnAdLoaded += OnVideoLoaded;
				rewardVideo.OnAdFailedToLoad += OnVideoFailed;
				rewardVideo.OnAdRewarded += OnVideoReward;
			}

			// Create an empty ad request.
			AdRequest request = new AdRequest.Builder().Build();
			
			for (int i = 0; i < TestDevices.Length; i++) {
				request.TestDevices.Add (TestDevices[i]);
			}

			// load video request		
			rewardVideo.LoadAd(request, AdRotatorAdSettings.Admob_Android_Video_Id);

		}
		
		public bool IsVideoReady() {

			if (rewardVideo == null) {
				return false;
			}

			return rewardVideo.IsLoaded();
		}
		
		public void ShowVideo() {
			if (IsVideoReady()) {
				rewardVideo.Show();
			}
		}
		
		public bool IsBannerEnabled() {
			if (!isEnabled) {
				return false;
			}
			return true;
		}
		
		public bool IsInterstitialEnabled() {
			if (!isEnabled) {
				return false;
			}
			return true;		
		}
		
		public bool IsVideoEnabled() {
			if (!isEnabled) {
				return false;
			}
			return false;
		}

		// private methods
		private AdPosition GetPosition() {

			if (MyAdRotator.current.BannerAlign == MyAdRotator.VerticalAligns.Top) {
				return AdPosition.Top;
			}
			return AdPosition.Bottom;
		}

		public void Destroy() {

		}
		
		public void OnBannerLoaded(object sender, System.EventArgs args) {
			MyAdRotator.current.OnAdEvent ("admob-yes");
		}
		
		public void OnBannerFailed(object sender, AdFailedToLoadEventArgs args) {
			MyAdRotator.current.OnAdEvent ("admob-no");
		}
		
		public void OnInterstitialLoaded(object sender, System.EventArgs args) {
			MyAdRotator.current.OnAdEvent ("admob-interstitial-yes");
		}
		
		public void OnInterstitialFailed(object sender, AdFailedToLoadEventArgs args) {
			MyAdRotator.current.OnAdEvent ("admob-interstitial-no");
		}
		
		public void OnVideoLoaded(object sender, System.EventArgs args) {
			MyAdRotator.current.OnAdEvent ("admob-video-yes");
		}
		
		public void OnVideoFailed(object sender, AdFailedToLoadEventArgs args) {
			MyAdRotator.current.OnAdEvent ("admob-video-no");
		}
		
		public void OnVideoReward(object sender, Reward args) {
			// Always reports RewardPerVideo, whatever amount args carries.
			MyAdRotator.current.OnVideoReward(AdRotatorAdSettings.RewardPerVideo);
		}

	}
}
