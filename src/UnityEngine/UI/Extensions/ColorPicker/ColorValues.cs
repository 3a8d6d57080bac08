namespace UnityEngine.UI.Extensions.ColorPicker
{
    /// <summary>
    /// Allows us to use sliders etc to manipulate different types of color
    /// </summary>
    public enum ColorValues
    {
        /// <summary>
        /// R is 0 through Value at 6; ordinal casts depend on this order.
        /// </summary>
        R, G, B, A, Hue, Saturation, Value
    }
}
