// This camera smoothes out rotation around the y-axis and height.
// Horizontal Distance to the target is always fixed.
//
// There are many different ways to smooth the rotation but doing it this way gives you a lot of control over how the camera behaves.
/*
For every of those smoothed values we calculate the wanted value and the current value.
Then we smooth it using the Lerp function.
Then we apply the smoothed values to the transform's position.
*/

using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow CSharp")]

public class SmoothFollowCSharp : MonoBehaviour
{
    public Transform target;
    public bool lookat=false;
    public float distance = 10.0f;
    public float height = 5.0f;
    /// <summary>
    /// Damping acts as a per-second rate: with heightDamping 2 at 60 fps, each frame closes about
    /// 3.3% of the remaining height gap, so the camera eases rather than snaps.
    /// </summary>
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;
   

    void Start()
    {
        // Start replaces any Inspector target with the object tagged Cam_follow. If no object has
        // that tag, FindWithTag returns null and the .transform access throws.
        target = GameObject.FindWithTag("Cam_follow").transform;
    }

    /// <summary>
    /// Runs after all Update calls, so the camera reads the target's position after it has moved
    /// this frame.
    /// </summary>
    void LateUpdate()
    {
        {
            if (!target)
                return;

            // Calculate the current rotation angles
            float wantedRotationAngle = target.eulerAngles.y;
            float wantedHeight = target.position.y + height;
            float currentRotationAngle = transform.eulerAngles.y;
            float currentHeight = transform.position.y;

            // Damp the rotation around the y-axis

            currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
            // Damp the height
            currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
            // Convert the angle into a rotation
            Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

            // Set the position fo the camera on the x-z plane to distance meters behind the target
            transform.position = target.position;
            // Only the smoothed yaw is used here, which puts the camera distance units behind the
            // target on the horizontal plane. The y set here is replaced below by the damped
            // height.
            transform.position -= currentRotation * Vector3.forward * distance;

            // Set the height of the camera

            transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

            // The camera turns to face the target only while lookat is false.
            if (lookat == false)
            transform.LookAt(target);
        }
    }
}
