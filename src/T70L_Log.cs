/*
 * Records each loader run as an entry in a static list, from START when it is constructed to
 * COMPLETE or ERROR in End. Each change is printed when BRAVOLIA_Loader.LOG_ENABLE is set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary> 加載日誌, one entry per loader run </summary>
public class T70L_Log {
	public static List<T70L_Log> logs = new List<T70L_Log>();

	public string assetId;
	public T70L_LogLocation location;
	public T70L_LogStatus status;
	public string error;

	public T70L_Log(string assetId, T70L_AssetLocation source) {
		this.assetId = assetId;
		// The source is mapped by name, so Enum.Parse throws if T70L_LogLocation has no member
		// with the same name.
		location = (T70L_LogLocation)Enum.Parse(typeof(T70L_LogLocation), source.ToString());
		status = T70L_LogStatus.START;
		logs.Add(this);
		Print();
	}

	public void End(string err) {
		error = err;
		status = err == null ? T70L_LogStatus.COMPLETE : T70L_LogStatus.ERROR;
		Print();
	}

	void Print() {
		if (BRAVOLIA_Loader.LOG_ENABLE)
			Debug.Log("[T70L] " + status + " " + location + " " + assetId + (error == null ? "" : " " + error));
	}
}
