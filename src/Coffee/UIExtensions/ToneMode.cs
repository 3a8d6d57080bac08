/*
 * Eight tone modes numbered zero to seven; None is the default value.
 */
namespace Coffee.UIExtensions
{
    public enum ToneMode
    {
        None,
        Grayscale,
        Sepia,
        Nega,
        Pixel,
        Mono,
        Cutoff,
        Hue,
    }
}
