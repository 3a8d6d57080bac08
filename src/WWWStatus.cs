/// <summary>
/// Three internal download states; Downloading is zero, so it is the default.
/// </summary>
internal enum WWWStatus
{
    Downloading,
    Completed,
    Error
}
