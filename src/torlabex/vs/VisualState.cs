using UnityEngine;

namespace torlabex.vs {
    /// <summary>
    /// Holds a state number and tells the listeners on this object and its children when it changes.
    /// </summary>
    public class VisualState : MonoBehaviour {
        [SerializeField]
        int _state;

        public int state {
            get { return _state; }
            set {
                if (_state == value)
                    return;
                _state = value;
                foreach (IVisualStateListener listener in GetComponentsInChildren<IVisualStateListener>())
                    listener.OnVSChange();
            }
        }
    }
}
