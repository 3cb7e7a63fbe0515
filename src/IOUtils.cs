/*
 * Saves and loads three game-data strings (completed challenges, tracker, missions) as encrypted
 * text files in a "data" folder under Unity's persistent data path. Encrypter holds one shared
 * DESEncryption instance and a passphrase that its static constructor builds once. IOUtils' static
 * constructor creates the folder before any load or save runs. Every public Save goes through
 * EncryptAndSaveString and every public Load goes through LoadEncryptedString, which returns null
 * when nothing has been saved yet.
 */
using System.IO;
using UnityEngine;
public class Encrypter{
	/// <summary>
	/// Filled from its index in the static constructor, so it has the same value in every run; this
	/// is what lets files written in one session decrypt in a later one. Changing the formula or
	/// the length of 20 leaves existing saves unreadable.
	/// </summary>
	private static char[] pass;
	private static DESEncryption desEncryption;

	static Encrypter(){
		desEncryption = new DESEncryption();
		pass = new char[20];

		for (int i = 0; i < 20; i++) {
			pass[i] = (char)((i+3)*5);
		}
	}

	public static string EncryptString(string str){
		// The char array is turned into a new passphrase string on every call; DecryptString must
		// build the same string for a round trip to work.
		return desEncryption.Encrypt(str, new string(pass));
	}

	public static string DecryptString(string str){
		string outStr;
		// The boolean result of TryDecrypt is discarded, so the caller gets whatever TryDecrypt
		// left in the out parameter.
		desEncryption.TryDecrypt (str, new string(pass), out outStr);
		return outStr;
	}
}

public class IOUtils {
	private const string DIR = "data";
	private const char FS = '/';
	/// <summary>
	/// Each store has its own file name, and a matching Load/Save pair must use the same constant.
	/// </summary>
	private const string COMPLETED_CH = "file1";
	private const string TRACKER = "file2";
	private const string MISSIONS = "file3";


	/// <summary>
	/// A static constructor runs before the first member of IOUtils is used, so the folder is in
	/// place before any file is read or written.
	/// </summary>
	static IOUtils(){
		CreateIOStructure ();
	}

	private static void CreateIOStructure(){
		if (!File.Exists (GetBasePath ())) {
			Directory.CreateDirectory(GetBasePath());
		}
	}

	private static string GetBasePath(){
		// The separator is always '/', so the folder path is persistentDataPath followed by
		// "/data".
		return Application.persistentDataPath + FS + DIR;
	}

	/// <summary>
	/// For the tracker this gives persistentDataPath + "/data/file2". The base path is logged on
	/// every load and save.
	/// </summary>
	private static string GetFilePath(string file){
		Debug.Log ("base path: " + GetBasePath ());
		return GetBasePath () + FS + file;
	}

	public static string LoadCompletedChallenges(){
		return LoadEncryptedString (COMPLETED_CH);
	}
	public static void SaveCompletedChallenges(string json){
		EncryptAndSaveString (COMPLETED_CH, json);
	}

	public static string LoadTracker(){
		return LoadEncryptedString (TRACKER);
	}
	public static void SaveTracker(string json){
		EncryptAndSaveString (TRACKER, json);
	}
	
	public static string LoadMissions(){
		return LoadEncryptedString (MISSIONS);
	}

	public static void SaveMissions( string json){
		EncryptAndSaveString (MISSIONS, json);
	}

	private static string LoadEncryptedString(string fn){
		string path = GetFilePath (fn);
		// A missing file yields null rather than an exception; TrackingEngine.Load treats null as
		// "no saved data".
		if (File.Exists (path)) {
			return Encrypter.DecryptString(File.ReadAllText (path));
		}
		return null;
	}

	private static void EncryptAndSaveString(string fn, string str){
		string encStr = Encrypter.EncryptString (str);
		string path = GetFilePath (fn);
		// WriteAllText replaces the whole file, so each save overwrites the previous contents of
		// that store.
		File.WriteAllText (path, encStr);
	}

}
