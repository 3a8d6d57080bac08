/*
 * A typed load request set up by chaining: Initialize sets typeT and makes globalId equal to
 * assetId, and the Set_ methods store the callbacks that the base triggers call.
 */
using System;

/// <summary> A load request whose result is a T </summary>
public class T70L_AssetT<T> : T70L_Asset {
	Action<T> onComplete;
	Action<string> onError;

	public T70L_AssetT<T> Initialize() {
		typeT = typeof(T);
		globalId = assetId;
		return this;
	}

	public T70L_AssetT<T> Set_OnComplete(Action<T> callback) {
		onComplete = callback;
		return this;
	}

	public T70L_AssetT<T> Set_OnError(Action<string> callback) {
		onError = callback;
		return this;
	}

	protected override void OnComplete() {
		// The cast throws if loadedData is not a T.
		if (onComplete != null)
			onComplete((T)loadedData);
	}

	protected override void OnError() {
		if (onError != null)
			onError(error);
	}
}
