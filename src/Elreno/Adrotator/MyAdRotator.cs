/*
 * Drives ad display for the game. A persistent singleton reloads the configuration every few
 * minutes, cycles banners across networks, and paces interstitials and rewarded videos. When a
 * network fails or has nothing ready, it falls back to the next network in the configured order.
 * Networks report back through OnAdEvent with string messages, which are routed to the banner,
 * interstitial and video handlers. Network order and enabled state come from
 * AdRotatorConfig.current. Banner rotation starts only after the first OnConfigurationLoaded.
 */
using UnityEngine;
using System.Collections;

namespace Elreno.Adrotator {

	public class MyAdRotator : MonoBehaviour {

		private bool IsInit = false;
		private string[] networkList = new string[]{ "admob", "amazon", "chartboost", "facebook", "unity" };
		
		// private positions		
		private float lastConfigLoadedTime;

		private int reloadConfigSeconds = 300;
		public int delayToFirstInterstitial = 0;
		public int interstitialsInterval = 120;
		public int cacheInterstitialsInterval = 30;
		public int RefreshInterval = 40;
		public bool AllowExitAds = true;

		private float lastInterstitialShown = 0;
		private float lastBannerTime = 0;

		public bool AggresiveMode = false;

		public bool IsReady = false;
		public bool adsRemoved = false;

		public bool IsUpdateAvailable;
		private bool isDestroyed = false;

		public int DefaultMode = 0;
		

		// defaults

		public bool DebugMode = true;

		public VerticalAligns BannerAlign = VerticalAligns.Bottom;
		public string CurrentNetwork = "";
		public int RewardVideoCoinAmount = 2;

		public enum VerticalAligns {
			Top,
			Bottom
		}

		public int MultiplayerMinPlayers = 2;

		public static MyAdRotator current = null;

		/// <summary>
		/// The first instance becomes current, survives scene loads, and schedules
		/// LoadConfiguration for 0.1 seconds later and every reloadConfigSeconds after that; any
		/// later instance destroys its own GameObject.
		/// </summary>
		private void Awake() {
			if (current == null) {
				if (!IsInit) {
					current = this;
					gameObject.name = "ElrenoAdRotator";
					DontDestroyOnLoad(this);
					InvokeRepeating("LoadConfiguration", 0.1f, reloadConfigSeconds);
					// Backdates the last interstitial, so the first one is allowed once
					// delayToFirstInterstitial has passed. With 30 and an interval of 120 this
					// stores -90, and Time.time - (-90) > 120 first holds after 30 seconds. The
					// interval used is the one set before any configuration loads.
					lastInterstitialShown = delayToFirstInterstitial - interstitialsInterval;
					IsInit = true;
				}
			} else {
				Destroy(gameObject);
			}
		}

		// ON APPLICATION QUIT
		private void OnApplicationQuit() {
			ShutDown ();
		}
		
		public void ShutDown() {
			// Repeated calls do nothing; each network found by name gets one Destroy call.
			if (isDestroyed) {
				return;
			}
			isDestroyed = true;

			for (int i = 0; i < networkList.Length; i++) {
				INetwork net = AdRotatorConfig.current.GetNetworkByName(networkList[i]);
				if (net != null) {
					net.Destroy();
				}
			}
		}
		
		private void ShowFirstBanner() {
			if (AllowBannerReload()) {
				lastBannerTime = Time.time;
				ShowBanner(AdRotatorConfig.current.getNextBannerNetwork(""));
			}
		}
		
		public bool AllowBannerReload() {
			// lastBannerTime 0 means no banner cycle yet. RefreshInterval is read on each call, so
			// a value from the configuration takes effect at once.
			if (lastBannerTime == 0 || Time.time >= lastBannerTime + RefreshInterval) {
				return true;
			}
			return false;
		}

		// GENERAL
		
		public void LoadConfiguration () {
			// Lets at most one load start per reloadConfigSeconds, whoever calls it; 0 means never
			// loaded.
			if (lastConfigLoadedTime == 0 || Time.time >= lastConfigLoadedTime + reloadConfigSeconds) {
				lastConfigLoadedTime = Time.time;
				AdRotatorConfig.current.LoadConfiguration ();
			}
		}
		
		public void OnConfigurationLoaded() {

			if (!IsReady) {
				// Starts the banner cycle only on the first load. InvokeRepeating keeps the
				// RefreshInterval it was given then, while AllowBannerReload reads the current
				// one.
				InvokeRepeating ("ShowFirstBanner", 0, RefreshInterval);
			}
			
			IsReady = true;
		}
		
		public void RemoveAds() {
			adsRemoved = true;
			HideBanners ("");
		}
		
		/// <summary>
		/// The empty string matches no network name, so passing it hides every banner.
		/// </summary>
		private void HideBanners(string exception) {
			
			for (int i = 0; i < networkList.Length; i++) {
				if (exception != networkList [i]) {
					INetwork net = AdRotatorConfig.current.GetNetworkByName (networkList [i]);
					if (net != null) {
						net.HideBanner (true);
					}
				}
			}
		}

		// BANNERS
		
		public void ShowBanner(string networkName) {

			if (adsRemoved) {
				return;
			}

			// An empty networkName, which comes from a failure chain passing the end of the list,
			// hides every banner and creates none until ShowFirstBanner runs again.
			HideBanners (networkName);

			// Stays empty until the network reports a loaded banner.
			CurrentNetwork = "";
			INetwork network = AdRotatorConfig.current.GetNetworkByName(networkName);
			if (network != null) {
				network.CreateBanner();
			}
		}

		public void RequestInterstitials() {

			if (adsRemoved) {
				return;
			}

			// Starts from the first active network; failures continue the chain through
			// OnInterstitialsFailed.
			string network = AdRotatorConfig.current.getNextInterstitialNetwork ("");
			if (network != "") {
				RequestInterstitialByNetwork (network);
			}
		}
		
		public void RequestVideo() {
			string network = AdRotatorConfig.current.getNextVideoNetwork ("");
			if (network != "") {
				RequestVideoByNetwork (network);
			}
		}

		// private

		private void RequestInterstitialByNetwork(string networkName) {
			INetwork network = AdRotatorConfig.current.GetNetworkByName(networkName);
			if (network != null) {
				// A disabled network counts as an immediate failure, so the request passes
				// straight to the next network.
				if (network.IsInterstitialEnabled()) {
					network.RequestInterstitial();
				} else {
					OnInterstitialsFailed(networkName);
				}
			}
		}
		
		public void ShowInterstitials(bool noDelay, bool allowVideo) {
			
			// Aggressive mode skips the pacing check, but removed ads still block showing.
			if (AggresiveMode) {
				noDelay = true;
			}
			
			if (adsRemoved) {
				return;
			}
			
			// Shows when the interval has passed, nothing was shown yet, or noDelay is set. The
			// timestamp changes only on a successful show, and five seconds later a fresh
			// interstitial is requested from the start of the list.
			if (Time.time - lastInterstitialShown > interstitialsInterval || lastInterstitialShown == 0 || noDelay) {
				if (ShowInterstitialByName (AdRotatorConfig.current.getNextInterstitialNetwork (""), allowVideo)) {
					lastInterstitialShown = Time.time;
					Invoke ("RequestInterstitials", 5);
				}
			}
		}
		
		/// <summary>
		/// Tries networkName, then recurses on the next active network. The walk ends because
		/// getNextInterstitialNetwork only moves forward and returns the empty string past the end.
		/// With facebook and admob both unready: facebook, then admob, then the empty name returns
		/// false.
		/// </summary>
		private bool ShowInterstitialByName(string networkName, bool allowVideo) {
			
			if(networkName == "") {
				return false;
			}

			INetwork network = AdRotatorConfig.current.GetNetworkByName (networkName);

			if (network != null) {
				if (network.IsInterstitialReady() && network.IsInterstitialEnabled()) {
					// The view is counted before the show call.
					SessionManager.current.InterstitialAdViews++;
					network.ShowInterstitial ();
					return true;
				}
			}

			return ShowInterstitialByName (AdRotatorConfig.current.getNextInterstitialNetwork (networkName), allowVideo);
		}

		private void RequestVideoByNetwork(string networkName) {
			INetwork network = AdRotatorConfig.current.GetNetworkByName (networkName);
			if (network != null)  {
				if (network.IsVideoEnabled()) {
					network.RequestVideo();
				} else {
					OnVideoFailed(networkName);
				}
			}
		}
		
		// VIDEO
		public void ShowVideo(bool noDelay) {
			// Videos share lastInterstitialShown with interstitials, so each kind of ad also
			// delays the other.
			if (Time.time - lastInterstitialShown > interstitialsInterval || lastInterstitialShown == 0 || noDelay) {
				if (ShowVideoByName(AdRotatorConfig.current.getNextVideoNetwork (""))) {
					lastInterstitialShown = Time.time;
					Invoke ("RequestVideo", 5);
				}
			}
		}
		
		public bool IsVideoLoaded() {
			for (int i = 0; i < networkList.Length; i++) {
				INetwork network = AdRotatorConfig.current.GetNetworkByName(networkList[i]);
				if (network != null) {
					// True when any network is in the video list, enabled, and has a video ready.
					if (AdRotatorConfig.current.IsVideoNetworkActive(networkList[i]) && network.IsVideoReady()) {
						return true;
					}
				}
			}
			return false;
		}
		
		private bool ShowVideoByName(string networkName) {
			if(networkName == "") {
				return false;
			}

			INetwork network = AdRotatorConfig.current.GetNetworkByName(networkName);
			if (network != null) {
				if (network.IsVideoReady()) {
					network.ShowVideo();
					return true;
				}
			}

			return ShowVideoByName(AdRotatorConfig.current.getNextVideoNetwork (networkName));
		}
		
		// interstitials/video boolean

		public bool IsInterstitialsLoaded() {
			
			if (adsRemoved) {
				return false;
			}
			
			for (int i = 0; i < networkList.Length; i++) {
				INetwork network = AdRotatorConfig.current.GetNetworkByName(networkList[i]);
				if (network != null) {
					// True when any network is in the interstitial list, enabled, and has an
					// interstitial ready.
					if (AdRotatorConfig.current.IsInterstitialNetworkActive(networkList[i]) && network.IsInterstitialReady()) {
						return true;
					}
				}
			}
			return false;
		}
		
		/// <summary>
		/// Checks readiness only, without list membership or the enabled flag.
		/// </summary>
		private bool IsInterstitialsNetworkLoaded(string networkName) {
			INetwork network = AdRotatorConfig.current.GetNetworkByName(networkName);
			if (network != null) {
				return network.IsInterstitialReady();
			}
			return false;
		}
		
		private bool IsVideoNetworkLoaded(string networkName, bool reward) {
			INetwork network = AdRotatorConfig.current.GetNetworkByName(networkName);
			if (network != null) {
				return network.IsVideoReady();
			}
			return false;
		}

		// event bindings
		private void OnBannerLoaded(string network) {
			CurrentNetwork = network;
			SessionManager.current.BannerAdViews++;
		}
		
		private void OnBannerFailed(string network) {
			CurrentNetwork = "";
			// Waits one second, then tries the network after the failing one; past the end of the
			// list, ShowBanner receives the empty name.
			StartCoroutine(ShowNextBanner(network));
		}
		
		private IEnumerator ShowNextBanner(string network) {
			yield return new WaitForSeconds(1);
			ShowBanner(AdRotatorConfig.current.getNextBannerNetwork(network));
			yield return null;
		}
		
		private void OnInterstitialsLoaded(string network) {
			// Only Amazon and Facebook keep a loaded flag here; other networks change nothing.
			if (network == "amazon") {
				AmazonAds.current.InterstitialLoaded = true;
			}
			if (network == "facebook") {
				FacebookAds.current.InterstitialLoaded = true;
			}
		}

		private void OnInterstitialsFailed(string network) {

			if (network == "amazon") {
				AmazonAds.current.InterstitialLoaded = false;
			}
			if (network == "facebook") {
				FacebookAds.current.InterstitialLoaded = false;
			}

			// Re-requests from the network after the one that failed, so one request walks the
			// list at most once.
			string nextNetwork = AdRotatorConfig.current.getNextInterstitialNetwork (network);
			if (nextNetwork != "") {
				RequestInterstitialByNetwork (nextNetwork);
			}			
		}

		private void OnVideoFailed(string network) {

			string nextNetwork = AdRotatorConfig.current.getNextVideoNetwork (network);
			if (nextNetwork != "") {
				RequestVideoByNetwork (nextNetwork);
			}			
		}
		
		public void OnVideoReward(int reward) {
		}

		// ON AD EVENT
		public void OnAdEvent(string strMessage)
		{
			// Messages are matched exactly. A message with no branch below, such as
			// admob-video-yes, has no effect beyond this debug log.
			if (DebugMode) {
				Debug.Log ("AdRotator Event:" + strMessage);
			}
			
			if (strMessage == "admob-yes") {
				OnBannerLoaded("admob");
			}
			if (strMessage == "admob-no") {
				OnBannerFailed("admob");
			}
			if (strMessage == "admob-interstitial-yes") {
				OnInterstitialsLoaded("admob");
			}
			if (strMessage == "admob-interstitial-no") {
				OnInterstitialsFailed("admob");
			}
			
			if (strMessage == "amazon-yes") {
				OnBannerLoaded("amazon");
			}
			if (strMessage == "amazon-no") {
				OnBannerFailed("amazon");
			}
			if (strMessage == "amazon-interstitial-yes") {
				OnInterstitialsLoaded("amazon");
			}
			if (strMessage == "amazon-interstitial-no") {
				OnInterstitialsFailed("amazon");
			}
			
			if (strMessage == "facebook-no") {
				OnBannerFailed("facebook");
			}
			if (strMessage == "facebook-yes") {
				OnBannerLoaded("facebook");
			}
			if (strMessage == "facebook-interstitial-yes") {
				OnInterstitialsLoaded("facebook");
			}
			if (strMessage == "facebook-interstitial-no") {
				OnInterstitialsFailed("facebook");
			}

			if (strMessage == "chartboost-interstitial-no") {
				OnInterstitialsFailed("chartboost");
			}
			if (strMessage == "chartboost-interstitial-yes") {
				OnInterstitialsLoaded("chartboost");
			}

			if (strMessage == "chartboost-video-no") {
				OnVideoFailed("chartboost");
			}
			
			if (strMessage == "unity-interstitial-no") {
				OnInterstitialsFailed("unity");
			}
			
			if (strMessage == "unity-video-no") {
				OnVideoFailed("unity");
			}

		}
	
	}
}
