/*
 * Static ad settings shared by the network classes: ad unit ids, app keys and zone names per
 * network and platform, an Amazon test switch and the reward per video. The fields are static and
 * not readonly, so any code in the assembly can change them at run time, and every reader then
 * sees the new value.
 */
using UnityEngine;

namespace Elreno.Adrotator {
	internal class AdRotatorAdSettings {

		/// <summary>
		/// Admob.OnVideoReward passes this value to MyAdRotator.OnVideoReward on each reward event,
		/// so changing it changes every Admob video reward.
		/// </summary>
		internal static int RewardPerVideo = 3;

		internal static bool Amazon_Test_Mode = false;

		/// <summary>
		/// Admob reads the Android ids for its banner, interstitial and video requests.
		/// </summary>
		internal static string Admob_Android_Banner_Id = "ADMOB_ANDROID_BANNER_ID";
		internal static string Admob_Android_Interstitial_Id = "ADMOB_ANDROID_INTERSTITIAL_ID";
		internal static string Admob_Android_Video_Id = "";
		
		internal static string Admob_iOS_Banner_Id = "ADMOB_IOS_BANNER_ID";
		internal static string Admob_iOS_Interstitial_Id = "ADMOB_IOS_INTERSTITIAL_ID";
		internal static string Admob_iOS_Video_Id = "";

		internal static string Amazon_Android_App_Key = "AMAZON_ANDROID_APP_KEY";
		internal static string Amazon_iOS_App_Key = "";
	
		internal static string Facebook_Android_Banner_Id = "FACEBOOK_ANDROID_BANNER_ID";
		internal static string Facebook_Android_Interstitial_Id = "FACEBOOK_ANDROID_INTERSTITIAL_ID";
		internal static string Facebook_iOS_Banner_Id = "FACEBOOK_IOS_BANNER_ID";
		internal static string Facebook_iOS_Interstitial_Id = "FACEBOOK_IOS_INTERSTITIAL_ID";
		internal static string Facebook_Android_Native_LevelMap = "";
		internal static string Facebook_iOS_Native_LevelMap = "";

		internal static string UnityAds_Android_Game_ID = "UNITYADS_ANDROID_GAME_ID";
		internal static string UnityAds_Android_Picture_Zone_Id = "video";
		internal static string UnityAds_Android_Video_Zone_Id = "rewardedVideo";

		internal static string UnityAds_iOS_Game_ID = "UNITYADS_IOS_GAME_ID";
		internal static string UnityAds_iOS_Picture_Zone_Id = "video";
		internal static string UnityAds_iOS_Video_Zone_Id = "rewardedVideo";

	}

}
