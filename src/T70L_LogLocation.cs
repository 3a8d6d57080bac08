/// <summary>
/// 日志打印位置
/// </summary>
public enum T70L_LogLocation
{
    /// <summary>
    /// Sequential values, not bit flags, unlike T70L_AssetLocation; they cannot combine.
    /// </summary>
    None,
    Resources,
    StreamingAssets,
    Local,      //本地目录
    Web,
    AssetBundle,
}
