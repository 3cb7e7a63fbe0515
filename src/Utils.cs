/*
 * Stores game settings in Unity PlayerPrefs under MD5-hashed keys, with DES-encrypted values.
 * DESEncryption derives a key from a password and a random IV for each value, and puts the IV in
 * front of the ciphertext. SecurePlayerPrefs wraps it with typed getters and setters that convert
 * values to text. Its getters fall back to plain PlayerPrefs entries under the unhashed key when
 * no encrypted entry exists.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;


public interface IEncryption
{
	string Encrypt(string plainText, string password);
	bool TryDecrypt(string cipherText, string password, out string plainText);
}

public class DESEncryption : IEncryption
{
	private const int Iterations = 1000;

	public string Encrypt(string plainText, string password)
	{
		if (plainText == null)
		{
			throw new ArgumentNullException("plainText");
		}

		if (string.IsNullOrEmpty(password))
		{
			throw new ArgumentNullException("password");
		}

		DESCryptoServiceProvider cryptoServiceProvider = new DESCryptoServiceProvider();
		cryptoServiceProvider.GenerateIV();
		// The IV doubles as the salt, so each stored value gets its own key, and decryption can
		// rebuild that key from the stored IV.
		var keyDerivation = new Rfc2898DeriveBytes(password, cryptoServiceProvider.IV, Iterations);

		byte[] key = keyDerivation.GetBytes(8);

		using (var memoryStream = new System.IO.MemoryStream())
		{
			using (var cryptoStream = new CryptoStream(
				memoryStream, cryptoServiceProvider.CreateEncryptor(key, cryptoServiceProvider.IV), CryptoStreamMode.Write))
			{
				// The IV is written straight to the underlying stream, not through the encryptor,
				// so it stays readable as the first 8 bytes. Example: "5" is one UTF-8 byte,
				// padded to one 8-byte block, giving 16 bytes and 24 Base64 characters.
				memoryStream.Write(cryptoServiceProvider.IV, 0, cryptoServiceProvider.IV.Length);

				byte[] toEncrypt = Encoding.UTF8.GetBytes(plainText);
				cryptoStream.Write(toEncrypt, 0, toEncrypt.Length);
				cryptoStream.FlushFinalBlock();
				return Convert.ToBase64String(memoryStream.ToArray());
			}
		}
	}

	public bool TryDecrypt(string cipherText, string password, out string plainText)
	{
		if (string.IsNullOrEmpty(cipherText) || string.IsNullOrEmpty(password))
		{
			plainText = string.Empty;
			return false;
		}

		try
		{
			// Bad Base64, a wrong password or damaged data throw inside this block and end as
			// false with an empty string.
			var cipherBytes = Convert.FromBase64String(cipherText);
			using (var memoryStream = new System.IO.MemoryStream(cipherBytes))
			{
				var cryptoServiceProvider = new DESCryptoServiceProvider();
				var iv = new byte[8];
				memoryStream.Read(iv, 0, iv.Length);
				var keyDerivation = new Rfc2898DeriveBytes(password, iv, Iterations);
				var key = keyDerivation.GetBytes(8);
				using (var cryptoStream = new CryptoStream(memoryStream, cryptoServiceProvider.CreateDecryptor(key, iv), CryptoStreamMode.Read))
				using (var reader = new System.IO.StreamReader(cryptoStream))
				{
					plainText = reader.ReadToEnd();
					return true;
				}
			}
		}
		catch (Exception e)
		{
			Console.WriteLine(e);
			plainText = string.Empty;
			return false;
		}
	}
}

public static class SecurePlayerPrefs
{
	private static char[] pass;
	static SecurePlayerPrefs()
	{
		pass = new char[20];
		for (int i = 0; i < 20; i++)
		{
			pass[i] = (char)((i + 3) * 5);
		}
	}


	public static void SetString(string key, string value)
	{
		var encryption = new DESEncryption();
		string newKey = GenerateMD5(key);
		string cipherText = encryption.Encrypt(value, new string(pass));

		PlayerPrefs.SetString(newKey, cipherText);
	}

	public static string GetString(string key)
	{
		string newKey = GenerateMD5(key);
		// An entry stored only under the plain key is returned unencrypted from PlayerPrefs, and a
		// missing one gives an empty string; a failed decryption also gives an empty string.
		if (PlayerPrefs.HasKey(newKey))
		{
			var encryption = new DESEncryption();
			string encrypted = PlayerPrefs.GetString(newKey);
			string plain;
			encryption.TryDecrypt(encrypted, new string(pass), out plain);
			return plain;
		}
		else
		{
			return PlayerPrefs.GetString(key);
		}
	}

	public static void SetInt(string key, int value)
	{
		SetString(key, Convert.ToString(value));
	}

	public static int GetInt(string key, int defaultValue = 0)
	{
		string str = GetString(key);
		if (str.Length == 0)
		{
			// Empty text sends the read to a plain int entry under the unhashed key, which gives
			// defaultValue when that entry is absent too.
			return PlayerPrefs.GetInt(key, defaultValue);
		}
		else
		{
			return Convert.ToInt32(str);
		}
	}

	public static void SetFloat(string key, float value)
	{
		SetString(key, Convert.ToString(value));
	}

	public static float GetFloat(string key, float defaultValue = 0.0f)
	{
		string str = GetString(key);
		if (str.Length == 0)
		{
			return PlayerPrefs.GetFloat(key, defaultValue);
		}
		else
		{
			return Convert.ToSingle(str);
		}
	}

	public static void SetBool(string key, bool value)
	{
		SetString(key, value ? "true" : "false");
	}

	public static bool GetBool(string key, bool defaultValue = false)
	{
		string str = GetString(key);
		if (str.Length == 0)
		{
			return defaultValue;
		}
		else
		{
			// Only the exact text "true" counts as true; there is no plain-key fallback, so a
			// missing or undecryptable entry gives defaultValue.
			return str.Equals("true");
		}
	}

	public static string GetString(string key, string defaultValue)
	{
		// Only the hashed key is checked, so plain unhashed entries are ignored here and
		// defaultValue is returned.
		if (HasKey(key))
		{
			return GetString(key);
		}
		else
		{
			return defaultValue;
		}
	}

	public static bool HasKey(string key)
	{
		string newKey = GenerateMD5(key);
        return PlayerPrefs.HasKey(newKey);
	}

	private static string GenerateMD5(string text)
	{
		MD5CryptoServiceProvider cryptoServiceProvider = new MD5CryptoServiceProvider();
		byte[] textBytes = Encoding.UTF8.GetBytes(text);
		byte[] hashed = cryptoServiceProvider.ComputeHash(textBytes);
		StringBuilder result = new StringBuilder();
		for (int i = 0; i < hashed.Length; i++)
		{
			// X2 writes each of the 16 hash bytes as two uppercase hex digits, giving a
			// 32-character key.
			result.Append(hashed[i].ToString("X2"));
		}

		return result.ToString();
	}

	public static void Save()
	{
		PlayerPrefs.Save();
	}
}
