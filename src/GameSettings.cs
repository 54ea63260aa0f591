/*
 * Static helpers for a Unity game: they build a store rating link for the running platform, read
 * the iOS major version, fetch and cache the Android advertising ID, keep a persistent device ID
 * in PlayerPrefs, hash text to MD5 hex, convert between strings and UTF-8 bytes, and parse vectors
 * from text. GetRateURL relies on GetiOSVersion to pick the iOS link. GetDeviceId combines
 * GenerateUniqueId and MD5. The only shared state is the cached advertising ID.
 */
using UnityEngine;

public class GameSettings
{
	public static string Version = "1012";
	public static int Build = 1012; 
	public static string API_URL = "https://api.hoppypops.example/server/api.php";
	public static string Facebook_Page_URL = "https://www.facebook.com/YOUR_FACEBOOK_PAGE_ID/";
	public static string Facebook_App_Link = "fb://page/YOUR_FACEBOOK_PAGE_ID";
	public static string Google_Public_Key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
	
	static string advertisingId = string.Empty;
	
	public static string GetRateURL()
	{
		string url = string.Empty;

		if (Application.platform == RuntimePlatform.Android) 
		    url="market://details?id=YOUR_ANDROID_PACKAGE_ID";
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// A version of 7 or more picks the app-scheme link; an unparsable version reads as 0
			// and falls back to the web link.
			if(GetiOSVersion() >=7f)
				url="itms-apps://itunes.apple.com/app/idYOUR_APPLE_APP_ID";
			else	
				url="http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=YOUR_APPLE_APP_ID&pageNumber=0&sortOrdering=1&type=Purple+Software&mt=8";
		}
		if (Application.platform == RuntimePlatform.WP8Player)
			url="https://www.microsoft.com/store/apps/YOUR_MICROSOFT_STORE_ID";
		
		// Any other platform, including the editor, gets an empty string.
		return url;
	}

	public static float GetiOSVersion()
	{
		float to_ret=-1f;
		
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// The prefix is removed and the text before the first dot is parsed, so "iPhone OS
			// 9.3" gives "9" and then 9.
			string sVersion=SystemInfo.operatingSystem.Replace("iPhone OS ",string.Empty);
			float.TryParse(sVersion.Split('.')[0],out to_ret);
		}
		
		return to_ret;
	}
	
	public static string GetAdvertisingId()
	{
		// The Java bridge is only queried while the cache is empty, so a fetched ID is reused, and
		// an empty result is retried on the next call.
		if(advertisingId==string.Empty)
		{
			var cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			if(cls!=null)
			{
				var activity = cls.GetStatic<AndroidJavaObject>("currentActivity");
				var cls1 = new AndroidJavaClass("com.google.android.gms.ads.identifier.AdvertisingIdClient");
				
				if(activity!=null && cls1!=null)
				{
					var info = cls1.CallStatic<AndroidJavaObject>("getAdvertisingIdInfo", activity);
					
					if(info!=null)
					{
						string tmp=info.Call<string>("getId");
						if(tmp!=null) advertisingId=tmp;
					}
				}
			}
		}
		
		if(advertisingId==null)advertisingId=string.Empty;
		return advertisingId;
	}
	
	public static string GetOperatingSystem()
	{
		return SystemInfo.operatingSystem;
	}
	
	public static string GetDeviceId()
	{
		string to_ret=string.Empty;
		
		if(to_ret==string.Empty)
			to_ret=PlayerPrefs.GetString("HoppyPopsId",string.Empty);
		
		if(to_ret==string.Empty)
		{
			// 64 random characters plus 32 hex digits of the MD5 of the current time give 96
			// characters. The result is saved so later calls return the same ID.
			to_ret=GenerateUniqueId(64)+MD5(System.DateTime.Now.ToString());
			
			PlayerPrefs.SetString("HoppyPopsId",to_ret);
			PlayerPrefs.Save();
		}
		
		return to_ret;
	}
	
	public static string GenerateUniqueId(int length)
	{
		string s_chars= "123456789abcdefghijklmnopqrstuvwxyz";
		
		string unique_id=string.Empty;
		
		// Random.Range with int bounds excludes the upper bound, so each pick is one of the 35
		// characters.
		for(int i=0;i<length;i++)
			unique_id+=s_chars.Substring(Random.Range(0,s_chars.Length),1);
		
		return unique_id;
	}
	
	public static string MD5(string strToEncrypt)
	{
		System.Text.UTF8Encoding ue = new System.Text.UTF8Encoding();
		byte[] bytes = ue.GetBytes(strToEncrypt);

		// hash bytes
		System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
		byte[] hashBytes = md5.ComputeHash(bytes);

		// Convert the hash bytes to a string (base 16)
		string hashString = string.Empty;
		for (int i = 0; i < hashBytes.Length; i++) {
			// Each byte becomes two lowercase hex digits, for example 10 becomes "a" and then
			// "0a". Sixteen bytes give 32 characters, so the final padding adds nothing.
			hashString += System.Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
		}
		
		return hashString.PadLeft(32, '0');
	}
	
	public static string GetPlatformTitle()
	{
		if(Application.platform ==RuntimePlatform.IPhonePlayer)
			return "iOS";
		if(Application.platform ==RuntimePlatform.WP8Player)
			return "WP8";
		if(Application.platform ==RuntimePlatform.Android)
			return "Android";
		
		return "Editor";
	}
	
	public static string ByteToString(byte[] data)
	{
		return System.Text.Encoding.UTF8.GetString(data);
	}
	
	public static byte[] StringToByte(string input)
	{
		return System.Text.Encoding.UTF8.GetBytes(input);
	}

	public static Vector3 StringToVector3(string rString)
	{
		// Expects text like "(1, 2, 3)": the first and last characters are dropped and the rest is
		// split on commas. Fewer than three parts or a bad number throws.
		string[] temp = rString.Substring(1, rString.Length - 2).Split(",".ToCharArray());
		float x = float.Parse(temp[0]);
		float y = float.Parse(temp[1]);
		float z = float.Parse(temp[2]);
		Vector3 rValue = new Vector3(x, y, z);
		return rValue;
	}
}
