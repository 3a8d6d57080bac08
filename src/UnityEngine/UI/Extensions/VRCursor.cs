using UnityEngine.EventSystems;

/// <summary>
/// This is simple VR Cursor type object, that tracks a GameObject via a Physics.Collider and sends UI events to it
/// </summary>
namespace UnityEngine.UI.Extensions
{
    [AddComponentMenu("UI/Extensions/VR Cursor")]
    public class VRCursor : MonoBehaviour
    {
        public float xSens;
        public float ySens;

        private Collider currentCollider;

        // Update is called once per frame
        private void Update()
        {
            Vector3 newPos = new Vector3();

            //This is where you would detect your gaze       
            newPos.x = Input.mousePosition.x * xSens;
            newPos.y = Input.mousePosition.y * ySens - 1;
            // Keeps the current depth so only x and y follow the mouse.
            newPos.z = transform.position.z;

            //set the new position
            transform.position = newPos;

            //set the cursor positio - use this to pass to your customer input module if you want the cursor somewhere else than the center of the screen
            VRInputModule.cursorPosition = transform.position;

            // Unity's Collider bool check is false when null or destroyed.
            if (Input.GetMouseButtonDown(0) && currentCollider)
            {
                VRInputModule.PointerSubmit(currentCollider.gameObject);
            }
        }

        /// <summary>
        /// Fires only if a Rigidbody is involved and one collider is a trigger.
        /// </summary>
        void OnTriggerEnter(Collider other)
        {
            VRInputModule.PointerEnter(other.gameObject);
            currentCollider = other;
        }

        void OnTriggerExit(Collider other)
        {
            VRInputModule.PointerExit(other.gameObject);
            // Clears on any exit, even if another collider still overlaps.
            currentCollider = null;
        }
    }
}
