/*
 * Four color modes; Multiply is zero, so it is the default value.
 */
namespace Coffee.UIExtensions
{
    public enum ColorMode
    {
        Multiply,
        Fill,
        Add,
        Subtract,
    }
}
