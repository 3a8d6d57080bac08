using System;

/// <summary> Loader設置項 </summary>
[Serializable]
public class T70L_Config {
	public T70L_URLConfig urlConfig;
	/// <summary> 同時加載數量上限, 0 or less allows 10 per frame </summary>
	public int maxLoaders;
}
