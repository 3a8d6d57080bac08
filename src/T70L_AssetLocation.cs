/// <summary>
/// Bit-flag locations: WebCache joins Web and Local (4|32=36), and the updatable values add
/// Resources (37) or StreamingAssets (38).
/// </summary>
public enum T70L_AssetLocation
{
    Unknown = 0,
    Resources = 1,
    StreamingAssets = 2,
    Web = 4,
    AssetBundle = 8,
    Local = 32,
    WebCache = (Web | Local),
    Updatable_Resources = (1 | WebCache),
    Updatable_StreamingAsset = (2 | WebCache)
}
