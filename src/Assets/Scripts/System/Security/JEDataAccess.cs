using UnityEngine;

namespace Assets.Scripts.System.Security
{
	/// <summary>
	/// The game's saved key/value store. Values are kept in PlayerPrefs as they are; a bool is
	/// saved as 1 or 0 and a date as its binary form.
	/// </summary>
	public static class JEDataAccess
	{
		public static int GetInt(string key, int defaultValue)
		{
			return PlayerPrefs.GetInt(key, defaultValue);
		}

		public static void SetInt(string key, int value)
		{
			PlayerPrefs.SetInt(key, value);
		}

		public static bool GetBool(string key, bool defaultValue = false)
		{
			return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
		}

		public static void SetBool(string key, bool value)
		{
			PlayerPrefs.SetInt(key, value ? 1 : 0);
		}

		public static string GetString(string key)
		{
			return PlayerPrefs.GetString(key);
		}

		public static void SetString(string key, string value)
		{
			PlayerPrefs.SetString(key, value);
		}

		public static global::System.DateTime GetDateTime(string key, global::System.DateTime defaultValue)
		{
			long binary;
			return long.TryParse(PlayerPrefs.GetString(key), out binary) ? global::System.DateTime.FromBinary(binary) : defaultValue;
		}

		public static void SetDateTime(string key, global::System.DateTime value)
		{
			PlayerPrefs.SetString(key, value.ToBinary().ToString());
		}

		public static void DeleteKey(string key)
		{
			PlayerPrefs.DeleteKey(key);
		}

		public static void Save()
		{
			PlayerPrefs.Save();
		}
	}
}
