/*
 * Three effect areas; RectTransform is zero, so it is the default value.
 */
namespace Coffee.UIExtensions
{
    public enum EffectArea
    {
        RectTransform,
        Fit,
        Character,
    }
}
