using UnityEngine;
using System;
using System.IO;

/// <summary>
/// loads an image or downloads from the specified URL and then disk caches it.
/// </summary>
public class ImageLoader {
	
	private string imageFile;
	private string imageURL;
	private string filePrefix;
	private WWW imagewww;
	
	/// <summary>
	/// Runs the cache check in the constructor, so a fresh cached file makes the sprite available
	/// before IsImageLoaded is first called.
	/// </summary>
	public ImageLoader(string imageFile, string imageURL, string filePrefix = "") {
		this.imageFile = imageFile;
		this.imageURL = imageURL;
		this.filePrefix = filePrefix;
		
		// Remove any previously loaded image from memory
		this.sprite = null;
		
		LoadHouseAdImageFromFileOrStartDownloadingFromServer();
	}// ImageLoader
	
	public Sprite sprite {
		get; set;
	}
	
	/// <summary>
	/// Find the image within the persistent application directory
	/// or start a download if we can't find the file locally.
	/// </summary>
	void LoadHouseAdImageFromFileOrStartDownloadingFromServer() {
		var houseAdPath = GetFilePath();
		
		// Delete old cached files (1 day based on Creation time)
		if (File.Exists(houseAdPath)) {
			// A file whose creation time is older than one day is removed here, so the exists
			// check below fails and a new download starts.
			if (File.GetCreationTime(houseAdPath) < DateTime.Now.AddDays(-1)) {
				File.Delete(houseAdPath);
			}
		}
		Debug.Log("file: "+houseAdPath);
		if (File.Exists(houseAdPath)) {
			var bytes = File.ReadAllBytes(houseAdPath);
			
			// Simple integrity check to see if nothing's been corrupted (size<1000 is invalid image)
			if (bytes.Length < 1000) {
				// A cached file under 1000 bytes is treated as bad and a new download starts, but
				// the file stays until the download overwrites it.
				imagewww = new WWW(imageURL + imageFile);
				return;
			}
			
			var texture = new Texture2D(2, 2);
			if (texture.LoadImage(bytes)) {
				sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			}else{
				//we could not load the texture for sone reason, remote the file so it 
				//downloads a new one on next start up
				File.Delete(houseAdPath);
			}
		}else{
			// Just start the download process
			imagewww = new WWW(imageURL + imageFile);		
		}
	}// LoadHouseAdImageFromFileOrStartDownloadingFromServer
	
	/// <summary>
	/// Loads the downloaded image from the WWW object and caches it locally to disk.
	/// </summary>
	void LoadHouseAdImage() {
		var path = GetFilePath();
		var www = imagewww;
		imagewww = null;
		
		// A failed or short download is dropped and any cached copy kept, so each request is
		// handled once. Otherwise the body overwrites the cached copy; the reload below then
		// checks decodability.
		if (string.IsNullOrEmpty(www.error) && 1000 <= www.bytes.Length) {
			File.WriteAllBytes(path, www.bytes);
			
			// Re-run the load process as a cached image on disk now
			LoadHouseAdImageFromFileOrStartDownloadingFromServer();
		}
	}// LoadHouseAdImage
	
	/// <summary>
	/// Returns the file path and name of the image as saved to the persistent device.
	/// </summary>
	/// <returns>The file path.</returns>
	string GetFilePath() {
		// filePrefix sits between the directory and the name, so two loaders for the same
		// imageFile with different prefixes keep separate files.
		return Application.persistentDataPath + "/" + filePrefix + imageFile;
	}
	
	/// <summary>
	/// Call this to check if the image has been loaded yet. Will trigger the cache process when ready.
	/// </summary>
	public bool IsImageLoaded() {
		// Has the texture already been loaded?
		if(null != this.sprite) return true;
		
		// If the www process is done, load it into cache
		if (imagewww != null && imagewww.isDone) {
			// Writing and reloading happens here, so a download finishes only when a caller polls
			// this method.
			LoadHouseAdImage();
		}
		
		// If the sprite is now available, the image has been loaded and ready to display
		return null != this.sprite;
	}// IsImageLoaded
}
