/*
 * Turns this object toward a target after each frame's movement, either snapping with LookAt or
 * easing by a damping-scaled slerp, and freezes any attached rigidbody's rotation.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Look At")]
public class SmoothLookAt : MonoBehaviour
{
	public Transform target;
	public float damping = 6f;
	public bool smooth = true;
	
	public virtual void  LateUpdate()
	{
		if (target)
		{
			if (smooth)
			{
				// Look at and dampen the rotation
				Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
                // With damping 6 at 60 fps, t is 0.1, so each frame covers about a tenth of the
                // remaining angle.
                transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
            }
            else {
                // Just lookat
                transform.LookAt(target);
            }
        }
    }
	
	public virtual void  Start()
	{
		// Make the rigid body not change rotation
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
	}
}
