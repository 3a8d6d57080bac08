using System.Collections.Generic;

/// <summary> Every asset requested from the loader </summary>
public static class T70L_Group {
	public static List<T70L_Asset> assets = new List<T70L_Asset>();

	public static void Add(T70L_Asset asset) {
		assets.Add(asset);
	}
}
