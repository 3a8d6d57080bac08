/// <summary>
/// Types of available shop upgrades.
/// </summary>
public enum UpgradeType
{
    /// <summary>
    /// NET is 0 here but 1 in PlayerEvent; casting between them mismatches.
    /// </summary>
    NET,
    DEPTH,
    OFFLINE
}
