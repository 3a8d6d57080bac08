/*
 * Single-method interface whose implementers receive OnVSChange with no arguments.
 */
namespace torlabex.vs {
    public interface IVisualStateListener {
        void OnVSChange();
    }
}
