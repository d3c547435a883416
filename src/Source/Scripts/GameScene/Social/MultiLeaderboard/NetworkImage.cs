using UnityEngine;
using System.Collections;
using System.Text.RegularExpressions;

// A picture from the network (a player's avatar) shown on the UITexture of this object.
public class NetworkImage : MonoBehaviour {

	public string imageURL;
	public Texture defaultImage;

	private Texture2D loadedTexture;

	// Downloads the picture, no cache.
	public void LoadImage(string url)
	{
		imageURL = url;

		if (string.IsNullOrEmpty(url))
		{
			showDefaultImage();
			return;
		}

		StartCoroutine(downloadImage(url, null));
	}

	public void loadProfileImage(string url)
	{
		checkCacheAndLoadImage(null, url);
	}

	// Shows the picture saved under cacheKey (by default a name made from the url), else downloads and saves it.
	public void checkCacheAndLoadImage(string cacheKey, string url)
	{
		imageURL = url;

		if (string.IsNullOrEmpty(url))
		{
			showDefaultImage();
			return;
		}

		if (string.IsNullOrEmpty(cacheKey))
		{
			cacheKey = Regex.Replace(url, "[^A-Za-z0-9]", "_");
		}

		string fullPath = Application.persistentDataPath + "/" + cacheKey + ".png";
		if (GameHelper.isFileExists(fullPath))
		{
			showImage(GameHelper.loadPng(fullPath));
			return;
		}

		StartCoroutine(downloadImage(url, cacheKey));
	}

	private IEnumerator downloadImage(string url, string cacheKey)
	{
		using WWW www = new WWW(url);

		while (!www.isDone)
		{
			yield return null;
		}

		// another picture was asked for meanwhile
		if (url != imageURL)
		{
			yield break;
		}

		if (www.error != null)
		{
			GameHelper.LogError("NetworkImage: " + url + " " + www.error);
			showDefaultImage();
			yield break;
		}

		if (cacheKey != null)
		{
			GameHelper.savePng(cacheKey, www.bytes);
		}

		showImage(www.bytes);
	}

	private void showImage(byte[] data)
	{
		if (loadedTexture != null)
		{
			Destroy(loadedTexture);
		}
		loadedTexture = new Texture2D(2, 2);
		loadedTexture.LoadImage(data);
		GetComponent<UITexture>().mainTexture = loadedTexture;
	}

	private void showDefaultImage()
	{
		GetComponent<UITexture>().mainTexture = defaultImage;
	}
}
