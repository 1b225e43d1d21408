/*
 * Wraps PlayerPrefs so each value is saved with an MD5 hex check of key, value and one secret from
 * keys. Setters pick the secret, and getters accept a value if any secret matches. The typed
 * methods go through the string pair as invariant-culture text.
 */
using UnityEngine;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

// Saved values in PlayerPrefs, each stored as "value|check"; a value whose check fails reads as missing.
public static class EncryptedPlayerPrefs {
	/// <summary>
	/// Secrets for the check; while null, an empty secret is used on both write and read.
	/// </summary>
	public static string[] keys;

	static string Hash(string key, string value, string secret)
	{
		using (MD5 md5 = MD5.Create())
		{
			byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(key + value + secret));
			StringBuilder sb = new StringBuilder();
			foreach (byte b in hash)
				sb.Append(b.ToString("x2"));
			return sb.ToString();
		}
	}

	public static void SetString(string key, string value)
	{
		// The secret is picked by key length: with three secrets, key "gold" (length 4) uses
		// keys[1].
		string secret = keys == null ? "" : keys[key.Length % keys.Length];
		PlayerPrefs.SetString(key, value + "|" + Hash(key, value, secret));
	}

	public static string GetString(string key, string defaultValue = "")
	{
		if (!PlayerPrefs.HasKey(key))
			return defaultValue;
		string stored = PlayerPrefs.GetString(key);
		// LastIndexOf lets the value itself hold '|'; the hex check never does.
		int bar = stored.LastIndexOf('|');
		if (bar < 0)
			return defaultValue;
		string value = stored.Substring(0, bar);
		string check = stored.Substring(bar + 1);
		// Every secret is tried, so a value still reads back whichever secret its key picked when
		// written.
		foreach (string secret in keys ?? new string[] { "" })
		{
			if (Hash(key, value, secret) == check)
				return value;
		}
		return defaultValue;
	}

	public static void SetInt(string key, int value)
	{
		SetString(key, value.ToString(CultureInfo.InvariantCulture));
	}

	public static void SetLong(string key, long value)
	{
		SetString(key, value.ToString(CultureInfo.InvariantCulture));
	}

	public static void SetFloat(string key, float value)
	{
		// "R" keeps enough digits for the float to parse back to the same value.
		SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
	}

	public static int GetInt(string key, int defaultValue = 0)
	{
		int value;
		// Passing null as the default makes a missing key or failed check fail TryParse, which
		// gives defaultValue.
		return int.TryParse(GetString(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
	}

	public static long GetLong(string key, long defaultValue)
	{
		long value;
		return long.TryParse(GetString(key, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
	}

	public static float GetFloat(string key, float defaultValue = 0f)
	{
		float value;
		return float.TryParse(GetString(key, null), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
	}
}
