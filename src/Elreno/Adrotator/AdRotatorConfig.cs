/*
 * Loads the ad rotation configuration and applies it. The configuration is a space-separated token
 * string, taken either from ConfigURL by POSTing player, session and device statistics, or from a
 * built-in default. Tokens set timing and mode fields on MyAdRotator.current, switch each network
 * on or off, and define ordered banner, interstitial and video network lists. MyAdRotator later
 * uses these lists, through the getNext methods and GetNetworkByName, to decide which network to
 * request or show next. Networks whose singleton is not set when a load runs are skipped when
 * flags are applied, and are left out of the banner and interstitial lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Elreno.Adrotator {

	internal class AdRotatorConfig: MonoBehaviour {

		public string ConfigURL = "";
		private string configuration = "";
		/// <summary>
		/// Ordered network names filled by parseNetworkList; the order decides fallback order, and
		/// each name appears at most once.
		/// </summary>
		public string[] bannerNetworks = new string[]{};
		public string[] interstitialNetworks = new string[]{};
		public string[] videoNetworks = new string[]{};
		private string hashSecret = "HASH_SECRET_PLACEHOLDER";
		public bool ErrorReporting;
		public GameObject ChartboostObj;

		// default config
		private string defaultConfig = "bcfg-fa-ad-am fcfg-fa-ad-ch-am vcfg-ch-un interval1";

		//statics
		public static AdRotatorConfig current = null;
		
		/// <summary>
		/// The first instance to wake becomes current; later instances stay alive but are never
		/// reached through current.
		/// </summary>
		private void Awake() {
			if (current == null) {
				current = this;
			}
		}

		public void LoadConfiguration() {
			// Cancels a load still waiting on its request, so two loads cannot apply their results
			// in overlapping order; it stops every coroutine on this component.
			StopAllCoroutines();
			StartCoroutine(LoadConfig());
		}
		
		private IEnumerator LoadConfig() {

			// With no URL the built-in default is used and nothing is cached. Traced, the default
			// gives banners facebook, admob and amazon, and interstitials facebook, admob,
			// chartboost and amazon, each kept only if that network is enabled. It also gives
			// videos chartboost and unity, and an interstitial interval of 40 seconds.
			if (ConfigURL == "") {
				configuration = defaultConfig;
			} else {

				// setup form data
				WWWForm form = new WWWForm();
				form.AddField ("platform", GameSettings.GetPlatformTitle());
				form.AddField ("rnd", GameSettings.GetDeviceId ());
				form.AddField ("advertid", GameSettings.GetAdvertisingId ());
				form.AddField ("version", GameSettings.Version);
				form.AddField ("sessions", SessionManager.current.Sessions.ToString ());
				form.AddField ("sessiontime", SessionManager.current.SessionLength.ToString ());
				form.AddField ("totalsessiontime", SessionManager.current.TotalSessionLength.ToString ());
				form.AddField ("coins", SessionManager.current.Coins);
				form.AddField ("lifetimecoins", SessionManager.current.LifeTimeCoins);
				form.AddField ("banneradviews", SessionManager.current.BannerAdViews);
				form.AddField ("interstitialadviews", SessionManager.current.InterstitialAdViews);
				form.AddField ("os", GameSettings.GetOperatingSystem ());
				form.AddField ("best_score", SessionManager.current.BestScore.ToString ());
				form.AddField ("average_score", SessionManager.current.AverageScore.ToString ());
				form.AddField ("gameplays", SessionManager.current.GamePlays.ToString ());
				form.AddField ("multiplayer_gameplays", SessionManager.current.MultiplayerGamePlays.ToString ());
				form.AddField ("multiplayer_crowns", SessionManager.current.TotalCrowns.ToString ());
				form.AddField ("puzzle_gameplays", SessionManager.current.PuzzleGamePlays.ToString ());
				form.AddField ("puzzle_level", SessionManager.current.LastLevelCompleted.ToString ());
				form.AddField ("money_spent", SessionManager.current.TotalPurchases.ToString ());
				form.AddField ("characters_bought", SessionManager.current.CharactersBought.ToString ());
				form.AddField ("characters_unlocked", SessionManager.current.CharactersUnlocked.ToString ());
				form.AddField ("achievements", ChallengesManager.current.CurrentChallenge.ToString ());
				form.AddField ("width", Screen.width);
				form.AddField ("height", Screen.height);
				form.AddField ("memory", SystemInfo.systemMemorySize);
				form.AddField ("gpu", SystemInfo.graphicsMemorySize);
				
				// The form makes this a POST; yield return suspends the coroutine until the
				// request finishes or fails.
				WWW www = new WWW(ConfigURL, form); 
				yield return www;
				
				// A successful response replaces the cached copy under the adrotator key. On
				// error, the last cached response is used, or the default when none was ever
				// saved.
				if (string.IsNullOrEmpty(www.error)) {
					configuration = www.text;
					PlayerPrefs.SetString("adrotator", configuration);
					PlayerPrefs.Save();
				} else {
					configuration = PlayerPrefs.GetString("adrotator", defaultConfig);
				}
				www.Dispose();
			}
			
			//parse configuration & update behavior
			
			// refresh
			if (configuration.Contains("refresh1")) {
				MyAdRotator.current.RefreshInterval = 30;
			} else if (configuration.Contains("refresh2")) {
				MyAdRotator.current.RefreshInterval = 40;
			} else if (configuration.Contains("refresh3")) {
				MyAdRotator.current.RefreshInterval = 50;
			} else if (configuration.Contains("refresh4")) {
				MyAdRotator.current.RefreshInterval = 60;
			}
			
			// intervals
			if (configuration.Contains("interval1")) {
				MyAdRotator.current.interstitialsInterval = 40;
			} else if (configuration.Contains("interval2")) {
				MyAdRotator.current.interstitialsInterval = 60;
			} else if (configuration.Contains("interval3")) {
				MyAdRotator.current.interstitialsInterval = 80;
			} else if (configuration.Contains("interval4")) {
				MyAdRotator.current.interstitialsInterval = 100;
			} else if (configuration.Contains("interval5")) {
				MyAdRotator.current.interstitialsInterval = 120;
			} else if (configuration.Contains("interval6")) {
				MyAdRotator.current.interstitialsInterval = 140;
			} else if (configuration.Contains("interval7")) {
				MyAdRotator.current.interstitialsInterval = 160;
			} else if (configuration.Contains("interval8")) {
				MyAdRotator.current.interstitialsInterval = 180;
			} else if (configuration.Contains("interval9")) {
				MyAdRotator.current.interstitialsInterval = 200;
			}
			
			//multiplayer
			if (configuration.Contains("minplayers2")) {
				MyAdRotator.current.MultiplayerMinPlayers = 1;
			} else if (configuration.Contains("minplayers3")) {
				MyAdRotator.current.MultiplayerMinPlayers = 2;
			} else if (configuration.Contains("minplayers4")) {
				MyAdRotator.current.MultiplayerMinPlayers = 3;
			}
			
			// remote off
			MyAdRotator.current.AllowExitAds = !configuration.Contains("noexit");
			MyAdRotator.current.AggresiveMode = configuration.Contains("aggrmode");
			MyAdRotator.current.IsUpdateAvailable = configuration.Contains("newupdate");
			
			// init and set adnetworks enabled/disabled
			if (Admob.current != null) {
				Admob.current.SetEnabled(!configuration.Contains("noadmob"));
			}
			if (AmazonAds.current != null) {
				AmazonAds.current.SetEnabled(!configuration.Contains("noamazon"));
				if (configuration.Contains("amazinit")) {
					AmazonAds.current.Init();
				}
			}
			// The Chartboost object is activated whenever nochartboost is absent; a later load
			// containing nochartboost does not deactivate it, it only turns the enabled flag off.
			if (!configuration.Contains("nochartboost") && ChartboostObj.activeInHierarchy == false) {
				ChartboostObj.SetActive(true);
			}
			if (ChartboostAds.current != null) {
				ChartboostAds.current.SetEnabled(!configuration.Contains("nochartboost"));
			}
			if (FacebookAds.current != null) {
				FacebookAds.current.SetEnabled(!configuration.Contains("nofacebook"));
			}
			if (UnityAds.current != null) {
				UnityAds.current.SetEnabled(!configuration.Contains("nounityads"));
				if (configuration.Contains("unitinit")) {
					UnityAds.current.Init();
				}
			}
			
			// networks config
			if (configuration.Contains("bcfg-")) {
				bannerNetworks = parseNetworkList(configuration, "bcfg-");
			}
			if (configuration.Contains("fcfg-")) {
				interstitialNetworks = parseNetworkList(configuration, "fcfg-");
			}
			if (configuration.Contains("vcfg-")) {
				videoNetworks = parseNetworkList(configuration, "vcfg-");
			}
			
			// logs
			if (configuration.Contains("logerrors")) {
				ErrorReporting = true;
			} else {
				ErrorReporting = false;
			}
			
			// game modes
			if (configuration.Contains("multiplayermode")) {
				MyAdRotator.current.DefaultMode = 1;
			} else if (configuration.Contains("puzzlemode")) {
				MyAdRotator.current.DefaultMode = 2;
			}
			
			// Runs after every field above is set, so the first banner cycle starts with the
			// loaded lists.
			MyAdRotator.current.OnConfigurationLoaded();
			
			yield return null;
		}
		
		/// <summary>
		/// Returns null for unknown names, including the empty string that the getNext methods
		/// return past the end of a list, and also when that network's current is not set.
		/// </summary>
		public INetwork GetNetworkByName(string networkName) {
			if (networkName == "admob") {
				return Admob.current;
			} else if (networkName == "amazon") {
				return AmazonAds.current;
			} else if (networkName == "chartboost") {
				return ChartboostAds.current;
			} else if (networkName == "facebook") {
				return FacebookAds.current;
			} else if (networkName == "unity") {
				return UnityAds.current;
			} else {
				return null;
			}
		}
		
		/// <summary>
		/// Active means listed in bannerNetworks and currently enabled. The enabled check asks the
		/// network on each call, so a later SetEnabled(false) takes effect without reparsing.
		/// </summary>
		public bool IsBannerNetworkActive(string networkName) {
			
			bool isInList = false;
			
			for (int i = 0; i < bannerNetworks.Length; i++) {
				if (bannerNetworks[i] == networkName) {
					isInList = true;
				}
			}
			
			if (!isInList) {
				return false;
			}
			
			return IsBannerNetworkEnabled(networkName);
			
		}
		
		/// <summary>
		/// False when the name is unknown or the network is not instantiated.
		/// </summary>
		public bool IsBannerNetworkEnabled(string networkName) {
			INetwork network = GetNetworkByName(networkName);
			if (network != null) {
				return network.IsBannerEnabled();
			}
			return false;
		}
		
		
		/// <summary>
		/// Same rule as IsBannerNetworkActive, checked against interstitialNetworks.
		/// </summary>
		public bool IsInterstitialNetworkActive(string networkName) {
			
			bool isInList = false;
			
			for (int i = 0; i < interstitialNetworks.Length; i++) {
				if (interstitialNetworks[i] == networkName) {
					isInList = true;
				}
			}
			
			if (!isInList) {
				return false;
			}
			
			return IsInterstitialNetworkEnabled(networkName);
			
		}
		
		public bool IsInterstitialNetworkEnabled(string networkName) {
			INetwork network = GetNetworkByName(networkName);
			if (network != null) {
				return network.IsInterstitialEnabled();
			}
			return false;
		}
		
		/// <summary>
		/// Same rule as IsBannerNetworkActive, checked against videoNetworks.
		/// </summary>
		public bool IsVideoNetworkActive(string networkName) {
			
			bool isInList = false;
			
			for (int i = 0; i < videoNetworks.Length; i++) {
				if (videoNetworks[i] == networkName) {
					isInList = true;
				}
			}
			
			if (!isInList) {
				return false;
			}
			
			return IsVideoNetworkEnabled(networkName);
			
		}
		
		public bool IsVideoNetworkEnabled(string networkName) {
			INetwork network = GetNetworkByName(networkName);
			if (network != null) {
				return network.IsVideoEnabled();
			}
			return false;
		}
		
		/// <summary>
		/// Returns the first active network after currentNetwork, or the first active one when
		/// currentNetwork is empty. There is no wrap-around: a name at the end of the list, or one
		/// not in it, gives the empty string. Example with facebook, admob, amazon and
		/// currentNetwork admob: facebook and admob are passed over, and amazon is returned if
		/// active; otherwise the result is empty.
		/// </summary>
		public string getNextInterstitialNetwork(string currentNetwork) {
			bool pastCurrent = false;
			
			if (currentNetwork == "") {
				pastCurrent = true;
			}
			
			for (int i = 0; i < interstitialNetworks.Length; i++) {
				
				if (pastCurrent && IsInterstitialNetworkActive(interstitialNetworks[i])) {
					return interstitialNetworks[i];
				}
				
				if (interstitialNetworks[i] == currentNetwork) {
					pastCurrent = true;
				}
				
			}
			
			return "";
		}
		
		/// <summary>
		/// Same walk over bannerNetworks; MyAdRotator relies on the empty result to end a failed
		/// banner chain.
		/// </summary>
		public string getNextBannerNetwork(string currentNetwork) {
			bool pastCurrent = false;
			
			if (currentNetwork == "") {
				pastCurrent = true;
			}
			
			for (int i = 0; i < bannerNetworks.Length; i++) {
				
				if (pastCurrent && IsBannerNetworkActive(bannerNetworks[i])) {
					return bannerNetworks[i];
				}
				
				if (bannerNetworks[i] == currentNetwork) {
					pastCurrent = true;
				}
				
			}
			
			return "";
		}
		
		/// <summary>
		/// Same walk over videoNetworks.
		/// </summary>
		public string getNextVideoNetwork(string currentNetwork) {
			bool pastCurrent = false;
			
			if (currentNetwork == "") {
				pastCurrent = true;
			}
			
			for (int i = 0; i < videoNetworks.Length; i++) {
				
				if (pastCurrent && IsVideoNetworkActive(videoNetworks[i])) {
					return videoNetworks[i];
				}
				
				if (videoNetworks[i] == currentNetwork) {
					pastCurrent = true;
				}
				
			}
			
			return "";
		}
		
		/// <summary>
		/// Splits the configuration on spaces, and each token starting with flag on hyphens, then
		/// maps every code to a network name. The flag's own leading part maps to the empty name
		/// and is dropped, so bcfg-fa-ad-fa gives facebook and admob, with the repeated fa skipped.
		/// Several tokens with the same flag are merged in order.
		/// </summary>
		private string[] parseNetworkList(string raw, string flag) {
			List<string> networks = new List<string>();
			
			string[] tokens = raw.Split(' ');
			
			for (int i=0; i < tokens.Length; i++) {
				if (tokens[i].StartsWith(flag)) {
					string[] codes = tokens[i].Split('-');
					for (int j=0; j < codes.Length; j++) {
						
						string netName = getNetworkByCode(codes[j]);
						
						// check if network is enabled
						if (flag == "fcfg-" && !IsInterstitialNetworkEnabled(netName)) {
							netName = "";
						}
						
						// check if network is enabled
						if (flag == "bcfg-" && !IsBannerNetworkEnabled(netName)) {
							netName = "";
						}

						if (netName != "" && !networks.Contains(netName)) {
							networks.Add(netName);
						}
					}
				}
			}
			
			return networks.ToArray();
		}
		
		/// <summary>
		/// Builds length characters, each picked with Random.Range, whose integer form excludes the
		/// upper bound, so every index stays inside the string; a length of 0 or less gives the
		/// empty string.
		/// </summary>
		private string GenerateUniqueId(int length) {
			string placeholder = "0123456789abcdefghijklmnopqrstuvwxABCDEFGHIJKLMNOPQRSTUVWXYZ";
			string returnText = "";
			for (int i = 0; i < length; i++){
				returnText += placeholder.Substring(Random.Range(0, placeholder.Length), 1);
			}
			return returnText;
		}
		
		/// <summary>
		/// Unknown codes map to the empty string, which parseNetworkList discards.
		/// </summary>
		private string getNetworkByCode(string code) {
			switch(code){
				case "ad": return "admob";
				case "am": return "amazon";
				case "ch": return "chartboost";
				case "fa": return "facebook";
				case "un": return "unity";
				default: return "";
			}
		}

	}

}
