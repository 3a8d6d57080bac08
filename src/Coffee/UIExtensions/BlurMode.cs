/*
 * Four blur settings; None is zero, so it is the default value.
 */
namespace Coffee.UIExtensions
{
    public enum BlurMode
    {
        None,
        FastBlur,
        MediumBlur,
        DetailBlur,
    }
}
