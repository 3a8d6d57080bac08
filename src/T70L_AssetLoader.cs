/*
 * Runs one load attempt of the updater's asset from one source, as a coroutine. Resources loads at
 * once; the other sources fetch a URL through WWW and convert the bytes by the requested type. It
 * logs the attempt and passes the result or error to the updater's OnLoaderEnd, which decides
 * whether another run follows.
 */
using System.Collections;
using UnityEngine;

/// <summary> 從一個來源加載資源 </summary>
public class T70L_AssetLoader {
	public readonly T70L_AssetUpdater updater;
	public readonly T70L_AssetLocation source;
	/// <summary> The bytes read through WWW </summary>
	internal byte[] bytes;

	public T70L_AssetLoader(T70L_AssetUpdater updater, T70L_AssetLocation source) {
		this.updater = updater;
		this.source = source;
	}

	string BaseURL() {
		switch (source) {
			case T70L_AssetLocation.Local:
				return "file://" + Application.persistentDataPath;
			case T70L_AssetLocation.Web:
				return T70L_AssetUpdater.config.webURL;
			default:
				return "file://" + Application.streamingAssetsPath;
		}
	}

	public IEnumerator Load() {
		var asset = updater.asset;
		var log = new T70L_Log(asset.assetId, source);
		// A refresh run on an asset that has already completed leaves its status at Complete.
		if (!asset.isComplete)
			asset.TriggerOnStart();

		object result = null;
		string error = null;
		if (source == T70L_AssetLocation.Resources) {
			result = Resources.Load(asset.assetId, asset.typeT);
			if (result == null)
				error = "Not found in Resources: " + asset.assetId;
		}
		else {
			var url = BRAVOLIA_Loader.IsAbsoluteURL(asset.assetId) ? asset.assetId : BaseURL() + "/" + asset.assetId;
			var www = new WWW(url);
			asset.www = www;
			yield return www;

			// The bytes are kept on the loader so the updater can write a Web result to the local
			// copy. Loaded and total both get the final length, so no partial progress is
			// reported.
			bytes = www.bytes;
			asset._wSelfLoaded = bytes.Length;
			asset._wSelfTotal = bytes.Length;
			if (www.error != null)
				error = www.error;
			else if (asset.typeT == typeof(string))
				result = www.text;
			else if (asset.typeT == typeof(byte[]))
				result = bytes;
			else if (asset.typeT == typeof(TextAsset))
				result = new TextAsset(www.text);
			else if (asset.typeT == typeof(AssetBundle))
				result = www.assetBundle;
			else
				error = "Unsupported type " + asset.typeT + " for " + url;
		}

		log.End(error);
		updater.OnLoaderEnd(this, result, error);
	}
}
