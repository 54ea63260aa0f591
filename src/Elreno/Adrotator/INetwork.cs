namespace Elreno.Adrotator {
	/// <summary>
	/// An ad network that MyAdRotator and AdRotatorConfig rotate through by name.
	/// </summary>
	internal interface INetwork {
		void CreateBanner();
		void HideBanner(bool hide);
		void RequestInterstitial();
		void ShowInterstitial();
		bool IsInterstitialReady();
		void RequestVideo();
		bool IsVideoReady();
		void ShowVideo();
		bool IsBannerEnabled();
		bool IsInterstitialEnabled();
		bool IsVideoEnabled();
		void Destroy();
	}
}
