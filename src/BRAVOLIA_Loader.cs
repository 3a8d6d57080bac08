/*
 * Loads assets from several locations through one loader object that is created on demand and
 * persists across scenes. Load wraps an id in a typed asset and puts it in pending. A coroutine
 * started in OnEnable then runs once per frame. It moves ready pending assets into a queue sorted
 * by priority, and hands queued requests whose globalId is already registered with the same type
 * and id the stored result. It starts updaters for the rest, up to a slot limit. Completed assets
 * are registered in map by globalId, and each frame the loop also drives every registered routine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary> 資源加載器 </summary>
public class BRAVOLIA_Loader : MonoBehaviour {
	/// <summary> 控制log文件是否打印輸出 </summary>
	public static bool LOG_ENABLE = false;
	/// <summary>
	/// The single live instance; Awake destroys any later loader component while this one exists.
	/// </summary>
	static BRAVOLIA_Loader _api;
	/// <summary> 解壓開關 </summary>
	public static bool canDecompress = false;
	/// <summary> Loader設置項 </summary>
	public T70L_Config config;
	
	/// <summary>
	/// Updaters whose asset is neither complete nor failed yet; CheckLoadingList removes them once
	/// either happens.
	/// </summary>
	List<T70L_AssetUpdater> loadingList;

	[HideInInspector]
	[NonSerialized]
	public List<T70L_Log> logs;
	internal Dictionary<string, T70L_Asset> map; //globalAssetId being registered to valid asset object
	List<T70L_Asset> pending; //not validated
	static Comparison<T70L_Asset> eq;
	List<T70L_Asset> queue;	//validate for request
	/// <summary>
	/// Static, so routines are shared by every loader; CheckUpdate starts or updates each of them
	/// every frame.
	/// </summary>
	internal static List<T70L_Routine> routines = new List<T70L_Routine>();

	/// <summary>
	/// Updaters whose asset completed but which have not ended; their loader is restarted whenever
	/// loaderChanged is set.
	/// </summary>
	List<T70L_AssetUpdater> updateList;

	/// <summary>
	/// Returns null outside play mode; otherwise returns the existing instance or builds one.
	/// </summary>
	public static BRAVOLIA_Loader Api{ // auto create
		get{
			if(!Application.isPlaying){
				return null;
			}

			if(_api) {
				return _api;
			}

			return CreateApi();
		}
	}


    //新建物件並且取得api
    private static BRAVOLIA_Loader CreateApi() {
		var go = new GameObject("~BRAVOLIA_Loader");
        // AddComponent runs Awake right away, which also sets _api and initializes the lists
        // before the getter returns.
        _api = go.AddComponent<BRAVOLIA_Loader>();
        // Keeps the loader, its queues and the coroutine alive across scene loads.
        DontDestroyOnLoad(go);
        return _api;
    }

	/// <summary>
	/// 根據url globalId取得資源
	/// </summary>
    /// <param name="globalId">set in BRAVOLIA_Loader.cs -> Load()</param>
	/// <returns></returns>
	public T GetLoadedData<T>(string globalId) where T : class{
		T70L_Asset asset;
		// Only assets already registered by CheckLoadingList are found, so this returns null while
		// a load is still running or the id is unknown.
		if (map.TryGetValue(globalId, out asset)){
			return (T)asset.loadedData;
		}

		return null;
	}




	public T70L_AssetT<T> GetAsset<T>(string globalId)
		where T : class{
		T70L_Asset asset;
		if(map.TryGetValue(globalId, out asset))
		{
			// The cast throws InvalidCastException if the asset was registered as a different
			// asset type.
			return (T70L_AssetT<T>)asset;
		}
		return null;
	}

	public static T70L_AssetT<T> Load_Resources<T>(string url)where T : class{
		return Api.Load<T>( url, T70L_AssetLocation.Resources);
	}
	public static T70L_AssetT<T> Load_StreamingAssets<T>(string url)where T : class{
		return Api.Load<T>( url, T70L_AssetLocation.StreamingAssets);
	}
	public static T70L_AssetT<T> Load_Local<T>(string url)where T : class{
		return Api.Load<T>( url, T70L_AssetLocation.Local);
	}
	public static T70L_AssetT<T> Load_AssetBundle<T>(string url)where T : class{
		return Api.Load<T>( url, T70L_AssetLocation.AssetBundle);
	}
	public static T70L_AssetT<T> Load_Web<T>(string url)where T : class{
		return Api.Load<T>( url, T70L_AssetLocation.Web);
	}
	public static T70L_AssetT<T> Load_WebCache<T>(string url)where T : class{
		return Api.Load<T>( url, T70L_AssetLocation.WebCache);
	}
	public static T70L_AssetT<T> Load_UpdatableResources<T>(string url)where T : class{
		return Api.Load<T>( url, T70L_AssetLocation.Updatable_Resources);
	}
	public static T70L_AssetT<T> Load_UpdatableStreamingAssets<T>(string url)where T : class{
		return Api.Load<T>( url, T70L_AssetLocation.Updatable_StreamingAsset);
	}

	public static T70L_AssetT<T> Load<T>(string id, T70L_AssetLocation loc, Action<T> onComplete, Action<string> onError = null)where T : class{
		// The callback overloads chain setters on the asset returned by the instance Load; onError
		// may be left null.
		return Api.Load<T>( id, loc).Set_OnComplete(onComplete).Set_OnError(onError);
	}
	public static T70L_AssetT<T> Load_Resources<T>(string id, Action<T> onComplete, Action<string> onError = null)where T : class{
		return Api.Load<T>( id, T70L_AssetLocation.Resources).Set_OnComplete(onComplete).Set_OnError(onError);
	}
	public static T70L_AssetT<T> Load_StreamingAssets<T>(string id, Action<T> onComplete, Action<string> onError = null)where T : class{
		return Api.Load<T>( id, T70L_AssetLocation.StreamingAssets).Set_OnComplete(onComplete).Set_OnError(onError);
	}
	public static T70L_AssetT<T> Load_Web<T>(string id, Action<T> onComplete, Action<string> onError = null)where T : class{
		return Api.Load<T>( id, T70L_AssetLocation.Web).Set_OnComplete(onComplete).Set_OnError(onError);
	}
	public static T70L_AssetT<T> Load_AssetBundle<T>(string id, Action<T> onComplete, Action<string> onError = null)where T : class{
		return Api.Load<T>( id, T70L_AssetLocation.AssetBundle).Set_OnComplete(onComplete).Set_OnError(onError);
	}

    /// <summary>
    /// 判斷是否為絕對路徑（根據前綴判斷）
    /// </summary>
	public static bool IsAbsoluteURL(string url) {
		// Matches exact prefixes only, so "C:/data/a.txt" or a relative path returns false.
		if(url.StartsWith("file://"))
			return true;
		if(url.StartsWith("http://"))
			return true;
		if(url.StartsWith("https://"))
			return true;
		if(url.StartsWith("jar:"))
			return true;
		return false;
	}
    /// <summary>
    /// 對傳入的source byte使用key開始位置進行位移
    /// </summary>
    public static void Crypt(byte[] source, string key) {
        if (string.IsNullOrEmpty(key))
            return;

        // Unifying both separators makes a Windows-style key produce the same bytes as a
        // slash-separated one.
        key = key.Replace("\\", "-").Replace("/", "-");	//避免windows介面的影響
        byte[] keys = System.Text.Encoding.UTF8.GetBytes(key);
        // XORs only the first min(source length, key byte count, 1024) bytes, so a 10-byte key
        // over a 5000-byte buffer changes bytes 0 to 9; running it again with the same key
        // restores the data.
        for(int i = Mathf.Min(new int[] { source.Length, keys.Length, 1024 }) - 1; i >= 0; i--) 
            source[i] ^= keys[i];
    }

    /// <summary>
    /// 壓縮檔案
    /// </summary>
    public static void Compress(string src, string output)
    {
        using (var input = System.IO.File.OpenRead(src))
        using (var gzip = new System.IO.Compression.GZipStream(System.IO.File.Create(output), System.IO.Compression.CompressionMode.Compress))
            input.CopyTo(gzip);
    }
    /// <summary>
    ///解壓縮檔案
    /// </summary>
    public static bool DeCompress(string src, string output)
    {
        // canDecompress is set true on every pass of CheckUpdate, so this returns false before the
        // loader coroutine has run.
        if (!canDecompress)
            return false;

        using (var gzip = new System.IO.Compression.GZipStream(System.IO.File.OpenRead(src), System.IO.Compression.CompressionMode.Decompress))
        using (var file = System.IO.File.Create(output))
            gzip.CopyTo(file);
        return true;
    }
    void Awake () {
        // Keeps the first instance; a duplicate component removes itself before touching config.
        if(_api && _api != this){
            DestroyImmediate(this);
            return;
        }
        // An assigned config pushes its URL settings to the updater; otherwise a default config
        // adopts the updater's current settings.
        if (config != null) {
            T70L_AssetUpdater.config = config.urlConfig;
        }
        else {//for prior version support, do nothing.
            config = new T70L_Config();
            config.urlConfig = T70L_AssetUpdater.config;
        }

        
        _api = this;
		// Runs in Awake, before OnEnable starts the coroutine that reads these lists.
		Initialize();
	}


	void OnApplicationQuit () {
        T70L_Log.logs.Clear();
		
    }


	BRAVOLIA_Loader Initialize () {
        
        // Shares the static log list by reference rather than copying it.
        logs = T70L_Log.logs;
		pending = new List<T70L_Asset>();
        queue = new List<T70L_Asset>();
		loadingList = new List<T70L_AssetUpdater>();
		updateList = new List<T70L_AssetUpdater>();
		map = new Dictionary<string, T70L_Asset>();

		return this;
	}


    void OnEnable() {
		// The coroutine stops when the object is disabled; re-enabling starts a fresh one.
		StartCoroutine(CheckUpdate());
	}


	IEnumerator CheckUpdate() {
		var counter = 0;
		while(true) {
            canDecompress = true;
            CheckUpdateList();
			CheckLoadingList();
			{
				// With maxLoaders 4, one updating and two loading, one slot is free; maxLoaders of
				// zero or less allows 10 new loads per frame with no total cap.
				var freeSlots = config.maxLoaders > 0 ? config.maxLoaders - updateList.Count - loadingList.Count : 10;
				CheckStartLoad(freeSlots);
			}			

			counter++;
			// Iterating a copy lets routines add or remove entries from the static list while they
			// start or update.
			var snapshot = new List<T70L_Routine>();
			snapshot.AddRange(routines);
			for(var i = 0; i < snapshot.Count; i++) {
				var r = snapshot[i];

				if(r._ended) {
					Debug.LogWarning(counter + " Something wrong ! " + r + ": contains=" + routines.Contains(r));
					continue;
				}

				if(r._willStart)
					r.StartRoutine();
				else
					r.Update();
			}

			// One pass per frame.
			yield return null;
		}
	}


	void CheckUpdateList() {
		// Walking backwards keeps RemoveAt from skipping the next entry.
		for(int i = updateList.Count - 1; i >= 0; i--) {
		    var u = updateList[i];

			if(u.ended) {
				updateList.RemoveAt(i);
				continue;
			}

			if(u.loaderChanged) {
				u.loaderChanged = false;
				StartCoroutine(u.loader.Load()); // 加載
			}
		}
	}


	void CheckLoadingList() {
		for(var i = loadingList.Count - 1; i >= 0; i--) {
			var u = loadingList[i];
			var asset = u.asset;

			if(u.asset.isComplete) {
				// Adds to map only for a non-empty, unregistered globalId; an existing entry under
				// that id is kept.
				if(ValidateGlobalId(asset) == T70L_GlobalId.NotFound)
					map.Add(asset.globalId, asset);
				
				loadingList.RemoveAt(i);

				// Ended updaters are dropped here; the rest keep being watched for loader changes.
				if(!u.ended)
					updateList.Add(u);
				continue;
			}

			// Failed assets leave the loading list without a map entry.
			if(asset.isError) {
				loadingList.RemoveAt(i);
				continue;
			}
			
			if(u.status == T70L_AssetUpdater.Status.UpdateRequired) //unlikely but still checking
				u.StartLoad();
			

			if(u.loaderChanged) {
				u.loaderChanged = false;
				StartCoroutine(u.loader.Load()); // 加載
			}
		}
	}


	void CheckStartLoad(int count) {
		// Returning early leaves pending assets unqueued while no slot is free.
		if(count <= 0)
			return;

		CheckQueue();

		// The queue is sorted ascending, so taking from the end starts the highest priorities
		// first: priorities 1, 5, 3 sort to 1, 3, 5, and two free slots start 5 then 3.
		for(int i = queue.Count - 1; i >= 0; i--) {
			var asset = queue[i];
			asset.validated = true;
			loadingList.Add(new T70L_AssetUpdater(asset));
			queue.RemoveAt(i);

			count--;
			if(count <= 0) break;
		}
	}

	// 檢查globalId與pending重複性
	internal T70L_GlobalId ValidateGlobalId(T70L_Asset asset) {
		// None for an empty id, NotFound when unregistered, Invalid when registered with another
		// type or assetId, Valid when both match.
		if(string.IsNullOrEmpty(asset.globalId))
			return T70L_GlobalId.None;

		T70L_Asset v = null;
		if(!map.TryGetValue(asset.globalId, out v))
			return T70L_GlobalId.NotFound;

		if(v.typeT != asset.typeT || v.assetId != asset.assetId) {
			Debug.LogWarning("Duplicated globalId <" + v.globalId + "> found with \n" + 
				             v.typeT + " url=" + v.assetId +
				             asset.typeT + " url=" + asset.assetId);
			return T70L_GlobalId.Invalid;
		}

		return T70L_GlobalId.Valid;
	}

	/// <summary>
	/// Gives the copy the source's result and progress without loading, firing its start then
	/// complete events.
	/// </summary>
	internal void BridgeLoad(T70L_Asset copy, T70L_Asset source) {
		copy.www = source.www;
		copy.error = source.error;
		copy._wSelfLoaded = source._wSelfLoaded;
		copy._wSelfTotal = source._wSelfTotal;
		copy.TriggerOnStart();
		copy.TriggerOnComplete(source.loadedData);
	}

	internal void CheckQueue() {
		var t = Time.realtimeSinceStartup;

		var sort = false;
		for(int i = pending.Count - 1; i >= 0; i--) {
			var a = pending[i];
			// Assets whose start time is still ahead stay pending for a later frame.
			if(a.stLoadTime > t) {
				Debug.LogWarning("wait! " + a.stLoadTime + " > " + t);
				continue;
			}

			if(!a.canStart)
				continue;

            sort = true;
            queue.Add(a);
			pending.RemoveAt(i);
		}
		if (sort) {
			queue.Sort((item1, item2) => {
			    return item1.priority.CompareTo(item2.priority);
			});
		}
		var copies = new List<T70L_Asset>(); // queued requests of an id already loaded
		var sources = new List<T70L_Asset>(); // the loaded asset each copy takes its result from
		// Valid entries are collected first and bridged after the loop, so the queue is no longer
		// being changed when callbacks run.
		for(var i = queue.Count - 1; i >= 0; i--) {
			var asset = queue[i];
			if(ValidateGlobalId(asset) == T70L_GlobalId.Valid) {
				copies.Add(asset);
				sources.Add(map[asset.globalId]);
				queue.RemoveAt(i);
			}
		}

		for(var i = 0; i < copies.Count; i++) {
			var c = copies[i];
			var r = sources[i];
			BridgeLoad(c, r);
		}
	}


	public T70L_AssetT<T> Load<T>(string assetId, T70L_AssetLocation location) {
		// Returns null for a null or empty id.
		if(string.IsNullOrEmpty(assetId)) {
			Debug.LogWarning("id to load should not be null or empty !");
			return null;
		}
		assetId = assetId.Replace("\\", "/"); //避免window路徑影響
		
		var asset = new T70L_AssetT<T> { assetId = assetId, location = location }.Initialize();
		// Nothing loads yet; CheckUpdate moves the asset on in a later frame.
		pending.Add(asset);
		T70L_Group.Add(asset);
		return asset;
	}

	public void SetConfig(T70L_Config newConfig, 
	                      bool applyAssetUpdater = true
	) {
		this.config = newConfig;
		// Passing false changes only this loader's config and leaves the updater's URL settings as
		// they were.
		if(applyAssetUpdater) {

			T70L_AssetUpdater.config = config.urlConfig;
		}
	}
	
}
