/*
 * Keeps the app's settings and login data in Unity's PlayerPrefs through one shared instance,
 * created the first time it is asked for. Each value has a private key constant and a Save/Get
 * pair, and each getter supplies a default when its key has never been written. Flags are stored
 * as the ints 1 and 0. Each of the two server entries is spread over four keys and rebuilt into a
 * ServerInfo when read. The object holds no state of its own, so every call goes straight to
 * PlayerPrefs.
 */
using UnityEngine;

public class CommonPreference
{
		/// <summary>
		/// Stored form of a true flag; the getters treat only this exact int as true.
		/// </summary>
		private const int VALUE_ON = 1;
		private const int VALUE_OFF = 0;

		private CommonPreference () {}
	
		private static CommonPreference mInstance = null;
		
		/// <summary>
		/// The first call creates the instance and later calls reuse it; the private constructor
		/// stops other code from making a second one.
		/// </summary>
		public static CommonPreference GetInstance() {
				if (mInstance == null) {
						mInstance = new CommonPreference();
				}
				return mInstance;
		}

		//Key for preference data
		
		private const string KEY_CHECK_INSTALL = "key_check_install";
		private const string KEY_TOPUP = "key_topup";
		private const string KEY_SOUND = "key_sound";
		private const string KEY_MUSIC = "key_music";
		private const string KEY_VIBRATION = "key_vibration";
		private const string KEY_RECEIVE_MSG = "key_receive_msg";
		private const string KEY_USERNAME = "key_username";
		private const string KEY_PASSWORD = "key_password";		
		private const string KEY_CP = "key_cp";
		private const string KEY_CONFIG_VERSION = "key_config_vs";
		private const string KEY_SUPPORT_PHONES = "key_support_phone";
		private const string KEY_URL_ERROR_FB = "key_fb_error";
		private const string KEY_URL_PREFIX_AVATAR = "key_pfx_avt";
		private const string KEY_USERID_FB = "key_usid_fb";
		private const string KEY_USERID_QUICK = "key_usid_quick";
		private const string KEY_PASS_FB = "key_pass_fb";
		
		/// <summary>
		/// Each of the two server slots uses its own four keys for host, port, name and id, and
		/// each key is written and read separately.
		/// </summary>
		private const string KEY_SRV_DEFAULT_1_IP = "key_srv_default_1_ip";
	    private const string KEY_SRV_DEFAULT_1_PORT = "key_srv_default_1_port";
	    private const string KEY_SRV_DEFAULT_1_NAME = "key_srv_default_1_name";	
	    private const string KEY_SRV_DEFAULT_1_ID = "key_srv_default_1_id";
	 
	    private const string KEY_SRV_DEFAULT_2_IP = "key_srv_default_2_ip";
	    private const string KEY_SRV_DEFAULT_2_PORT = "key_srv_default_2_port";
	    private const string KEY_SRV_DEFAULT_2_NAME = "key_srv_default_2_name";		
	    private const string KEY_SRV_DEFAULT_2_ID = "key_srv_default_2_id";
			
	    /// <summary>
	    /// Overwrites all four keys of slot 1 from si; si must not be null because its fields are
	    /// read directly.
	    /// </summary>
	    public void SaveServerDefault_1(ServerInfo si) {
	    	PlayerPrefs.SetString(KEY_SRV_DEFAULT_1_IP, si.mHost);
	    	PlayerPrefs.SetInt(KEY_SRV_DEFAULT_1_PORT, si.mPort);
	    	PlayerPrefs.SetString(KEY_SRV_DEFAULT_1_NAME, si.mServerName);
	    	PlayerPrefs.SetInt(KEY_SRV_DEFAULT_1_ID, si.mServerId); 
	    }
	    
	    public void SaveServerDefault_2(ServerInfo si) {
	    	PlayerPrefs.SetString(KEY_SRV_DEFAULT_2_IP, si.mHost);
	    	PlayerPrefs.SetInt(KEY_SRV_DEFAULT_2_PORT, si.mPort);
	    	PlayerPrefs.SetString(KEY_SRV_DEFAULT_2_NAME, si.mServerName);
	    	PlayerPrefs.SetInt(KEY_SRV_DEFAULT_2_ID, si.mServerId); 
	    }
		    
	    /// <summary>
	    /// Reads slot 1 back and returns null when the host is empty or the port is 0, which is
	    /// also the result for a slot never saved, because those are the read defaults. A missing
	    /// name or id falls back to empty or 0 without causing null, and the last ServerInfo
	    /// argument is always 0.
	    /// </summary>
	    public ServerInfo GetServerDefault_1() {
	    	string ip = PlayerPrefs.GetString(KEY_SRV_DEFAULT_1_IP, string.Empty);
	    	int port = PlayerPrefs.GetInt(KEY_SRV_DEFAULT_1_PORT, 0);
	    	string name = PlayerPrefs.GetString(KEY_SRV_DEFAULT_1_NAME, string.Empty);
	    	int id = PlayerPrefs.GetInt(KEY_SRV_DEFAULT_1_ID, 0);
	    	if (ip.Equals(string.Empty) || port == 0) {
	    		return null;
	    	}
	    	return new ServerInfo(ip, port, id, name, 0);
	    }
	    
	    /// <summary>
	    /// Same rules as GetServerDefault_1, applied to the slot 2 keys.
	    /// </summary>
	    public ServerInfo GetServerDefault_2() {
	    	string ip = PlayerPrefs.GetString(KEY_SRV_DEFAULT_2_IP, string.Empty);
	    	int port = PlayerPrefs.GetInt(KEY_SRV_DEFAULT_2_PORT, 0);
	    	string name = PlayerPrefs.GetString(KEY_SRV_DEFAULT_2_NAME, string.Empty);
	    	int id = PlayerPrefs.GetInt(KEY_SRV_DEFAULT_2_ID, 0);
	    	if (ip.Equals(string.Empty) || port == 0) {
	    		return null;
	    	}
	    	return new ServerInfo(ip, port, id, name, 0);
	    }
		
		
		public void SaveCPCode (string val) {
				PlayerPrefs.SetString(KEY_CP, val);
		}
		
		public string GetCPCode () {
				// Returns RallatorConstants.CP_CODE until SaveCPCode has stored a value.
				return PlayerPrefs.GetString(KEY_CP, RallatorConstants.CP_CODE);
		}
		
		/// <summary>
		/// Stores the int as given, but GetCheckInstall reads true only for 1, so saving any other
		/// number, such as 2, reads back false.
		/// </summary>
		public void SaveCheckInstall (int val) {
				PlayerPrefs.SetInt(KEY_CHECK_INSTALL, val);				
		}
		
		public bool GetCheckInstall () {
			// Defaults to off, so this returns false before the first save.
			int value = PlayerPrefs.GetInt(KEY_CHECK_INSTALL, VALUE_OFF);
			return value == VALUE_ON;
		}
		
		public void SaveUsername (string usn) {
				PlayerPrefs.SetString(KEY_USERNAME, usn);
		}
		
		public string GetUsername () {
				return PlayerPrefs.GetString(KEY_USERNAME, string.Empty);				
		}
		
		public void SavePassword (string pwd) {
				PlayerPrefs.SetString(KEY_PASSWORD, pwd);
		}
		
		
	
		public string GetPassword () {
				return PlayerPrefs.GetString(KEY_PASSWORD, string.Empty);				
		}

		/// <summary>
		/// Booleans are written as 1 or 0 so they can be read back with PlayerPrefs.GetInt.
		/// </summary>
		public void SaveSoundSetting (bool soundOn) {
				PlayerPrefs.SetInt(KEY_SOUND, soundOn ? VALUE_ON : VALUE_OFF);				
		}
		
		public bool GetSoundSetting () {
				// Sound, music and vibration default to on: a key never written reads as 1 and
				// returns true.
				int value = PlayerPrefs.GetInt(KEY_SOUND, VALUE_ON);
				return value == VALUE_ON;
		}
		
		public void SaveMusicSetting (bool musicOn) {
				PlayerPrefs.SetInt(KEY_MUSIC, musicOn ? VALUE_ON : VALUE_OFF);				
		}
		
		public bool GetMusicSetting () {
				int value = PlayerPrefs.GetInt(KEY_MUSIC, VALUE_ON);
				return value == VALUE_ON;
		}		
		
		public void SaveVibrationSetting (bool vOn) {
				PlayerPrefs.SetInt(KEY_VIBRATION, vOn ? VALUE_ON : VALUE_OFF);
		}
		
		public bool GetVibrationSetting () {
				int value = PlayerPrefs.GetInt(KEY_VIBRATION, VALUE_ON);
				return value == VALUE_ON;
		}		
		
		public void SaveReceiveMsgSetting (bool vOn) {
				PlayerPrefs.SetInt(KEY_RECEIVE_MSG, vOn ? VALUE_ON : VALUE_OFF);
		}
		
		public int GetReceiveMsgSetting () {
				// Returns the raw stored int rather than a bool, with -1 when nothing was saved,
				// so callers can tell an unset choice from 0 (off) and 1 (on).
				int value = PlayerPrefs.GetInt(KEY_RECEIVE_MSG, -1);
				return value;
		}
		
		public void SaveTopupType (int topupType) {
				PlayerPrefs.SetInt(KEY_TOPUP, topupType);
		}
		
		public int GetTopupType () {
				// Returns 0 when no top-up type has been saved.
				return PlayerPrefs.GetInt(KEY_TOPUP, 0);
		}
		
		public void SaveConfigVersion(string configVersion) {
			PlayerPrefs.SetString(KEY_CONFIG_VERSION, configVersion);
		}
		
		public string GetConfigVersion () {
			// Returns the string "0" when nothing was saved, not an empty string.
			return PlayerPrefs.GetString(KEY_CONFIG_VERSION, "0");	
		}
		
		public void SaveSupportPhones(string strLstPhones) {
			PlayerPrefs.SetString(KEY_SUPPORT_PHONES, strLstPhones);
		}
		
		public string GetSupportPhones() {
			return PlayerPrefs.GetString(KEY_SUPPORT_PHONES, string.Empty);
		}
		public void SaveUrlFbError(string strUrl) {
			PlayerPrefs.SetString(KEY_URL_ERROR_FB, strUrl);
		}
		
		public string GetUrlFbError() {
			// Returns a built-in address when no URL has been saved.
			return PlayerPrefs.GetString(KEY_URL_ERROR_FB, "http://portal.example/fb");
		}		
		
		public void SavePrefixUrlAvatar(string strUrl) {
			PlayerPrefs.SetString(KEY_URL_PREFIX_AVATAR, strUrl);
		}
		
		public string GetPrefixUrlAvatar() {
			return PlayerPrefs.GetString(KEY_URL_PREFIX_AVATAR, "http://avatar.example");
		}
		
		public void SavePassFb(string userId) {
			PlayerPrefs.SetString(KEY_PASS_FB, userId);
		}
		
		public string GetPassFb() {
			return PlayerPrefs.GetString(KEY_PASS_FB, string.Empty);
		}
		
		
		public void SaveUserIdFb(string userId) {
			PlayerPrefs.SetString(KEY_USERID_FB, userId);
		}
		
		public string GetUserIdFb() {
			return PlayerPrefs.GetString(KEY_USERID_FB, string.Empty);
			
		}
		
		public void SaveUserIdQuick(string userId) {
			PlayerPrefs.SetString(KEY_USERID_QUICK, userId);
		}
		
		public string GetUserIdQuick() {
			return PlayerPrefs.GetString(KEY_USERID_QUICK, string.Empty);
			
		}						
	
	
}
