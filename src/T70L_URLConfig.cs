using System;

[Serializable]
public class T70L_URLConfig {
	/// <summary> The base of relative Web ids </summary>
	public string webURL;
}
