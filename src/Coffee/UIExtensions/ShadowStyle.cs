/*
 * Five shadow styles numbered zero to four; None is the default value.
 */
namespace Coffee.UIExtensions
{
    public enum ShadowStyle
    {
        None,
        Shadow,
        Outline,
        Outline8,
        Shadow3
    }
}
