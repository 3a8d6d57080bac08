using System.IO;
using UnityEngine;

/// <summary>
/// 選擇加載來源: the local copy first when the location has Local, else the first of Resources,
/// StreamingAssets, AssetBundle and Web. An Updatable_* location then refreshes its local copy from
/// the Web for the next load.
/// </summary>
public class T70L_AssetUpdater {
	public enum Status {
		UpdateRequired,
		Loading,
		Done
	}

	public static T70L_URLConfig config = new T70L_URLConfig();
	static readonly T70L_AssetLocation[] sources = {
		T70L_AssetLocation.Resources, T70L_AssetLocation.StreamingAssets, T70L_AssetLocation.AssetBundle, T70L_AssetLocation.Web
	};

	public T70L_Asset asset;
	public T70L_AssetLoader loader;
	public bool loaderChanged;
	public bool ended;
	public Status status;

	public T70L_AssetUpdater(T70L_Asset asset) {
		this.asset = asset;
		StartLoad();
	}

	internal static string LocalPath(string assetId) {
		return Path.Combine(Application.persistentDataPath, assetId);
	}

	bool Has(T70L_AssetLocation loc) {
		return (asset.location & loc) == loc;
	}

	public void StartLoad() {
		var source = T70L_AssetLocation.Local;
		if (!Has(T70L_AssetLocation.Local) || !File.Exists(LocalPath(asset.assetId))) {
			foreach (var s in sources) {
				if (Has(s)) {
					source = s;
					break;
				}
			}
		}
		SetLoader(source);
	}

	void SetLoader(T70L_AssetLocation source) {
		loader = new T70L_AssetLoader(this, source);
		loaderChanged = true;
		status = Status.Loading;
	}

	/// <summary> Called by the loader when it ends, with its result or its error. </summary>
	internal void OnLoaderEnd(T70L_AssetLoader ended, object result, string error) {
		if (error != null) {
			if (!asset.isComplete)
				asset.TriggerOnError(error);
			End();
			return;
		}

		if (ended.source == T70L_AssetLocation.Web && Has(T70L_AssetLocation.Local)) {
			var path = LocalPath(asset.assetId);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllBytes(path, ended.bytes);
		}

		if (!asset.isComplete)
			asset.TriggerOnComplete(result);

		// Updatable_*: a result that did not come from the Web is refreshed for the next load.
		bool updatable = Has(T70L_AssetLocation.Web) && (Has(T70L_AssetLocation.Resources) || Has(T70L_AssetLocation.StreamingAssets));
		if (updatable && ended.source != T70L_AssetLocation.Web)
			SetLoader(T70L_AssetLocation.Web);
		else
			End();
	}

	void End() {
		status = Status.Done;
		ended = true;
	}
}
