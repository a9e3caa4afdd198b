/*
 * Each physics step moves this object a fixed fraction of the way toward target plus offset,
 * keeping its own z.
 */
using UnityEngine;

public class Follow_script : MonoBehaviour
{

    public Transform target;
    public float smoothSpeed = 0.125f;
    public Vector3 offset;

    private void FixedUpdate()
    {
        if (target != null)
        {
            Vector3 desiredPosition = target.position + offset;
            desiredPosition.z = transform.position.z; // Ensure the camera keeps its original z-axis position.
            // With smoothSpeed 0.125 and an 8 unit gap, it moves 1 unit, leaving 7.
            Vector3 smoothedPosition = Vector3.Lerp(transform.position, desiredPosition, smoothSpeed);
            transform.position = smoothedPosition;
        }
    }
}
