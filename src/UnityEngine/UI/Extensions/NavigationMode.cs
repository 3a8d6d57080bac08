/// <summary>
/// Custom navigation
/// </summary>
namespace UnityEngine.UI.Extensions
{
    /// <summary>
    /// Navigation modes.
    /// </summary>
    public enum NavigationMode
    {
        /// <summary>
        /// Auto is 0 and the default; Manual is 1.
        /// </summary>
        Auto, Manual
    };
}
