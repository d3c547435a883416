/*
 * Runs HTTP requests as Unity coroutines that poll a WWW object once per frame, report progress
 * through loadingFunc, and end by calling completeFunc with a status code string, the WWW error
 * and a payload. A transport error or the elapsed-time cutoff reports "0000" with null data. The
 * raw variants return the response text with "100". postRequest logs the request and reply, parses
 * the reply as a ServerResponse and forwards its status code and data. Each method returns an
 * IEnumerator that has to be stepped once per frame, as StartCoroutine does.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using Object = UnityEngine.Object;

public class NetworkManager
{
	// Raw Methods

	public static IEnumerator postRequestRaw(string serverUrl, onRequestComplete completeFunc,
		onRequestLoading loadingFunc)
	{
		var startTime = DateTime.UtcNow;
		using (var www = new WWW(serverUrl))
		{
			while (!www.isDone)
			{
				var span = DateTime.UtcNow - startTime;

				// When the cutoff fires, completeFunc gets "0000" and whatever error WWW holds,
				// which may still be null while loading.
				if (span.Seconds >= 25)
				{
					if (completeFunc != null)
						completeFunc("0000", www.error, null);
					yield break;
				}

				if (loadingFunc != null)
					loadingFunc(www.progress); // Get a value from download progress
				yield return null; // wait for next frame
			}

			if (www.error != null)
			{
				if (completeFunc != null)
					completeFunc("0000", www.error, null);
				yield break;
			}

			if (completeFunc != null)
				completeFunc("100", www.error, www.text);
		}
	}

	public static IEnumerator postRequestRaw(string serverUrl, string path, string json, onRequestComplete completeFunc,
		onRequestLoading loadingFunc)
	{
		// The JSON body is sent as a single form field named "input", and attaching a form makes
		// WWW send a POST.
		var form = new WWWForm();
		form.AddField("input", json);

		var startTime = DateTime.UtcNow;
		using (var www = new WWW(serverUrl + path, form))
		{
			while (!www.isDone)
			{
				var span = DateTime.UtcNow - startTime;

				if (span.Seconds >= 25)
				{
					if (completeFunc != null)
						completeFunc("0000", www.error, null);
					yield break;
				}

				if (loadingFunc != null)
					loadingFunc(www.progress); // Get a value from download progress
				yield return null; // wait for next frame
			}

			if (www.error != null)
			{
				if (completeFunc != null)
					completeFunc("0000", www.error, null);
				yield break;
			}

			if (completeFunc != null)
				completeFunc("100", www.error, www.text);
		}
	}

	// Normal Methods

	public static IEnumerator postRequest(string path, string json, onRequestComplete completeFunc,
		onRequestLoading loadingFunc)
	{
		// Delegates with a fixed base URL and appends path directly, so a path of "/x" becomes
		// ".../v1/x".
		return postRequest("https://api.scoreoid.com/v1", path, json, completeFunc,
			loadingFunc);
	}

	public static IEnumerator postRequest(string serverUrl, string path, string json, onRequestComplete completeFunc,
		onRequestLoading loadingFunc)
	{
		var form = new WWWForm();
		form.AddField("input", json);

		GameHelper.Log(serverUrl + path);
		GameHelper.Log("NetworkRequestData: " + json);

		var startTime = DateTime.UtcNow;
		using (var www = new WWW(serverUrl + path, form))
		{
			while (!www.isDone)
			{
				var span = DateTime.UtcNow - startTime;

				if (span.Seconds >= 25)
				{
					if (completeFunc != null)
						completeFunc("0000", www.error, null);
					yield break;
				}

				if (loadingFunc != null)
					loadingFunc(www.progress); // Get a value from download progress
				yield return null; // wait for next frame
			}

			if (www.error != null)
			{
				if (completeFunc != null)
					completeFunc("0000", www.error, null);
				yield break;
			}

			var output = www.error == null ? www.text : null;

			GameHelper.Log("RemoteOutput: " + output + " (Error: " + www.error + ", Text: " + www.text + ")");

			try
			{
				// A reply without a status object makes response.status.code throw a
				// NullReferenceException, which is caught below. The code is passed on as a
				// string, so callers check it the same way as "0000".
				var response = JsonConvert.DeserializeObject<ServerResponse>(output);

				if (completeFunc != null)
					completeFunc(response.status.code.ToString(), www.error, response.data);
			}
			catch (JsonException ex)
			{
				GameHelper.LogError("ServerURL: " + serverUrl + path + " - Error: " +
				                  ex + ". StackTrace: " + ex.StackTrace);
				if (completeFunc != null)
					completeFunc("0000", www.error, null);
			}
			catch (InvalidCastException ex)
			{
				GameHelper.LogError("ServerURL: " + serverUrl + path + " - Error: " +
				                  ex + ". StackTrace: " + ex.StackTrace);
				if (completeFunc != null)
					completeFunc("0000", www.error, null);
			}
			catch (NullReferenceException ex)
			{
				GameHelper.LogError("ServerURL: " + serverUrl + path + " - Error: " +
				                  ex + ". StackTrace: " + ex.StackTrace);
				if (completeFunc != null)
					completeFunc("0000", www.error, null);
			}
		}
	}
}
