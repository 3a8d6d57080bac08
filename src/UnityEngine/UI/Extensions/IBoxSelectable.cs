using UnityEngine;

namespace UnityEngine.UI.Extensions {
    public interface IBoxSelectable {

        /// <summary>
        /// Gets or sets if the unit is selected. When the value is set it should update the state of the highlight on the object.
        /// </summary>
        bool selected { get; set; }

        /// <summary>
        /// Gets or sets if the unit is hihjlighted for selection. When the value is set it should update the state of the highlight on the object.
        /// </summary>
        bool preSelected { get; set; }

        /// <summary>
        /// Matches Component.transform, so a MonoBehaviour satisfies this member without extra
        /// code.
        /// </summary>
        Transform transform { get; }
    }
}
