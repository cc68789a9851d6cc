using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SmoothFollow : MonoBehaviour
    {

        // The target we are following
        [SerializeField]
        private Transform target;
        // The distance in the x-z plane to the target
        [SerializeField]
        private float distance = 10.0f;
        // the height we want the camera to be above the target
        [SerializeField]
        private float height = 5.0f;
        /// <summary>
        /// Multiplied by Time.deltaTime and clamped to 1 by LerpAngle, so 3 at 60 fps moves the yaw
        /// about 5% of the way per frame; zero keeps the yaw fixed.
        /// </summary>
        [SerializeField]
        private float rotationDamping;
        /// <summary>
        /// Same rule as rotationDamping but for height; values large enough to push the product
        /// past 1 snap straight to the wanted height.
        /// </summary>
        [SerializeField]
        private float heightDamping;

        // Use this for initialization
        void Start() { }

        // Update is called once per frame
        void LateUpdate()
        {
            // Early out if we don't have a target
            if (!target)
                return;

            // Calculate the current rotation angles
            var wantedRotationAngle = target.eulerAngles.y;
            var wantedHeight = target.position.y + height;

            var currentRotationAngle = transform.eulerAngles.y;
            var currentHeight = transform.position.y;

            // Damp the rotation around the y-axis
            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

            // Damp the height
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping* Time.deltaTime);

            // Convert the angle into a rotation
            var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

            // Set the position of the camera on the x-z plane to:
            // distance meters behind the target
            transform.position = target.position;
            // Only the damped yaw places the camera, so it trails distance units along the heading
            // in the x-z plane; the y set here is replaced on the next line.
            transform.position -= currentRotation*Vector3.forward* distance;

            // Set the height of the camera
            transform.position = new Vector3(transform.position.x,currentHeight, transform.position.z);

            // Always look at the target
            transform.LookAt(target);
        }
    }
}
