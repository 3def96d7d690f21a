/*
 * Follows Car_dummy and places the shadow the same way Car_Lerp does, but for the enemy car. The
 * ray starts 1.1151532 below the body instead of 2.1151533, and CarFollowing.Speed drives the
 * wheel spin.
 */
using UnityEngine;

public class Car_Lerp_Enemy : MonoBehaviour {

	public Transform Car_dummy;

	public Transform[] Dummy_wheels;
	public Transform[] Actual_Wheels;
	public Transform shadow;
	[HideInInspector]
	public Transform mytransfrom;
	RaycastHit hit;
	
	Vector3 rayStart;
	
	// Use this for initialization
	void Start () {
		mytransfrom=transform;
	}
	
	
	bool isSimilar (Vector3 v1 ,Vector3 v2 ,float maxError){
		Vector3 diff = v1 - v2;
		float absVal = (diff.x < 0.0f ? -diff.x : diff.x)
			+ (diff.y < 0.0f ? -diff.y : diff.y)
				+ (diff.z < 0.0f ? -diff.z : diff.z);
		if (absVal < maxError) {
			return true;
		}
		return false;
	}
	

	
	
	void Update () {
		

		Vector3 copyOfTransformPosition = mytransfrom.position; 
		
		Vector3 carDummyPosition = Car_dummy.position;


		if(!isSimilar(copyOfTransformPosition ,carDummyPosition ,.03f)){
			// Position and rotation ease by deltaTime*10 per frame, about 0.17 at 60 fps, and stop
			// once the summed axis gap drops below 0.03.
			mytransfrom.position = Vector3.Lerp (copyOfTransformPosition, carDummyPosition, Time.deltaTime*10) ;
			mytransfrom.rotation = Quaternion.Lerp (mytransfrom.rotation ,Car_dummy.rotation, Time.deltaTime*10f );
			
			rayStart=new Vector3(mytransfrom.position.x,mytransfrom.position.y-1.1151532f,mytransfrom.position.z);
			
			if( Physics.Raycast(rayStart ,Vector3.down , out hit)){
			
				shadow.position=new Vector3(mytransfrom.position.x,hit.point.y, mytransfrom.position.z);
			}


		}
		
		
		// Rotate turns each wheel by Speed degrees every frame, not scaled by deltaTime. Wheels 4
		// and 5 copy the two dummy wheels' steering.
		if(CarFollowing.Speed>0){
			
			Actual_Wheels[0].Rotate(Vector3.right  *CarFollowing.Speed);
			Actual_Wheels[1].Rotate(Vector3.right* CarFollowing.Speed);
			Actual_Wheels[2].Rotate(Vector3.right  * CarFollowing.Speed);
			Actual_Wheels[3].Rotate(Vector3.right * CarFollowing.Speed);
			Actual_Wheels[4].localRotation=Dummy_wheels[0].localRotation;
			Actual_Wheels[5].localRotation=Dummy_wheels[1].localRotation;
			
		}
		
	}
}
