using System;
using UnityEngine;


[Serializable]
public class WheelAlignment_Script : MonoBehaviour
{
	public WheelCollider CorrespondingCollider;

	public GameObject SlipPrefab;
	float RotationValue = 0;

	public virtual void  Update()
	{

		RaycastHit hit;
		
		Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint( CorrespondingCollider.center );
		// The ray reaches one full suspension travel plus the radius. On a miss, the wheel hangs
		// at full extension. On a hit, it rests one radius above the ground.
		if ( Physics.Raycast( ColliderCenterPoint, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius ) )
		{
			transform.position = hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
		}	
		else{
			transform.position = ColliderCenterPoint - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance);
		}

		transform.rotation =  CorrespondingCollider.transform.rotation * Quaternion.Euler( RotationValue, CorrespondingCollider.steerAngle, 0 );
		// rpm × 360° / 60 s gives degrees per second, so 100 rpm spins the wheel 600° each second.
		RotationValue += CorrespondingCollider.rpm * 6 * Time.deltaTime;
		
		WheelHit CorrespondingGroundHit;
		CorrespondingCollider.GetGroundHit( out CorrespondingGroundHit );
		
		// A new SlipPrefab is spawned on every frame the slip stays above 2, not once per skid.
		if ( Mathf.Abs( CorrespondingGroundHit.sidewaysSlip ) > 2.0 )
		{
			if ( SlipPrefab )
				Instantiate( SlipPrefab, CorrespondingGroundHit.point, Quaternion.identity );
		}
		
		
	}
}
