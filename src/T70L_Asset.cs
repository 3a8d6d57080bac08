using System;
using UnityEngine;

/// <summary> 一個加載請求 </summary>
public abstract class T70L_Asset {
	public string assetId;
	/// <summary> Loads of one globalId share a single result </summary>
	public string globalId;
	public T70L_AssetLocation location;
	public Type typeT;
	/// <summary> Higher priorities start first </summary>
	public int priority;
	/// <summary> Not started before this realtimeSinceStartup </summary>
	public float stLoadTime;
	public bool canStart = true;
	public bool validated;
	public WWW www;
	public string error;
	public object loadedData;
	/// <summary> Bytes loaded and expected </summary>
	public long _wSelfLoaded;
	public long _wSelfTotal;
	public T70L_ProcessStatus status;

	public bool isComplete { get { return status == T70L_ProcessStatus.Complete; } }
	public bool isError { get { return status == T70L_ProcessStatus.Error; } }

	public void TriggerOnStart() {
		status = T70L_ProcessStatus.Start;
	}

	public void TriggerOnComplete(object data) {
		loadedData = data;
		status = T70L_ProcessStatus.Complete;
		OnComplete();
	}

	public void TriggerOnError(string err) {
		error = err;
		status = T70L_ProcessStatus.Error;
		OnError();
	}

	protected abstract void OnComplete();
	protected abstract void OnError();
}
