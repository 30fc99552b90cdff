/*
 * Places the camera behind and above a chosen vehicle and eases it toward that spot each frame.
 * Start reads the static index set on the vehicle selection screen, shows only the matching one of
 * four scene vehicles, finds it by tag and enables its PlayerCar_Script component. LateUpdate then
 * damps yaw and height separately, rebuilds the position from the target and aims at it. Until a
 * target has been found, LateUpdate does nothing.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{
	/// <summary>
	/// Not set in the inspector; checkVehicleSelected fills it from a tagged object.
	/// </summary>
	private Transform target;

	public float distance = 10f;
	public float height = 5f;
	public float heightDamping = 2f;
	public float rotationDamping = 3f;
	
	public int VehicleIndex;

	PlayerCar_Script mController;
	GameObject vehicle;

	public GameObject vego, dosser, armyTruck, gunTruck;
	
	public virtual void  Start()
	{
		checkVehicleSelected();
	}

    public virtual void checkVehicleSelected()
    {
        // Index mapping: 0 army truck, 1 vego, 2 gun truck, 3 dosser. Any other value leaves
        // target null, so LateUpdate returns at once every frame.
        if (Vechicle_Selection.vehicle_index == 1)
        {
            vego.SetActive(true);

            dosser.SetActive(false);
            armyTruck.SetActive(false);
            gunTruck.SetActive(false);

            // FindGameObjectWithTag only searches active objects, so the tagged vehicle must be
            // active at this point.
            target = GameObject.FindGameObjectWithTag("Vego").transform;

            mController = GameObject.FindGameObjectWithTag("Vego").GetComponent<PlayerCar_Script>();
            mController.enabled = true;

        }
        else if (Vechicle_Selection.vehicle_index == 3)
        {
            vego.SetActive(false);
            dosser.SetActive(true);
            armyTruck.SetActive(false);
            gunTruck.SetActive(false);

            target = GameObject.FindGameObjectWithTag("DosserTruck").transform;

            mController = GameObject.FindGameObjectWithTag("DosserTruck").GetComponent<PlayerCar_Script>();
            mController.enabled = true;

        }
        else if (Vechicle_Selection.vehicle_index == 0)
        {
            vego.SetActive(false);
            dosser.SetActive(false);
            armyTruck.SetActive(true);
            gunTruck.SetActive(false);

            target = GameObject.FindGameObjectWithTag("ArmyTruck").transform;

            mController = GameObject.FindGameObjectWithTag("ArmyTruck").GetComponent<PlayerCar_Script>();
            mController.enabled = true;
        }
        else if (Vechicle_Selection.vehicle_index == 2)
        {
            vego.SetActive(false);
            dosser.SetActive(false);
            armyTruck.SetActive(false);
            gunTruck.SetActive(true); 

            target = GameObject.FindGameObjectWithTag("GunTruck").transform;

            mController = GameObject.FindGameObjectWithTag("GunTruck").GetComponent<PlayerCar_Script>();
            mController.enabled = true;
        }
    }
	
	public virtual void  LateUpdate()
	{
	    // Early out if we don't have a target
		if (!target)
			return;
			
		// Calculate the current rotation angles
		float wantedRotationAngle = target.eulerAngles.y;
		// Only the target's yaw and height feed the camera; its pitch and roll are ignored.
		float wantedHeight = target.position.y + height;
		
		// Each Lerp moves a fraction, damping times deltaTime, of the remaining gap per frame. For
		// example, rotationDamping 3 at 60 fps closes about 5% of the angle each frame, and a
		// fraction above 1 is clamped to 1.
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// Example: with distance 10 and yaw 90, the camera sits 10 units along -X from the target.
		// X and z follow the target immediately, without damping.
		transform.position -= currentRotation * Vector3.forward * distance;

		// Set the height of the camera
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);


		
		// Always look at the target
		transform.LookAt (target);
}
}
