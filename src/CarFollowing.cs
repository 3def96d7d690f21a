/*
 * Steers an enemy car toward the Cars_Targat entry picked by View2.Selected_car, but only while
 * the car is within 40 units on the ground plane. Each frame it drives forward at the static
 * Speed, eases its heading toward the target and turns the two front wheels. It speeds up toward
 * 7, or slows toward 0.8 once within 9.5 units. Car_Lerp_Enemy reads Speed for wheel spin, and a
 * Booster1 trigger sets Speed to 10.
 */
using UnityEngine;

public class CarFollowing : MonoBehaviour
{
	
	[HideInInspector]
	public Transform
		mytransfrom;
	
	private Transform Car_dummy;
	public Transform[] Cars_Targat;
	public Transform[] wheels;
	private Quaternion targetRotation;
	[HideInInspector]
	public static float
		Speed;
	
	bool isgrounded;
	
	// Use this for initialization
	void Start ()
	{
		mytransfrom = transform;
		Car_dummy = Cars_Targat [View2.Selected_car];
		
		Speed = 0;
	}
	
	/// <summary>
	/// Adds the absolute x and z differences and ignores height, so (3,9,-4) measured against the
	/// origin gives 7.
	/// </summary>
	private float flatDistance (Vector3 v1,Vector3 v2)
	{
		Vector3 diff = v1 - v2;
		float absVal = (diff.x < 0.0f ? -diff.x : diff.x)
			+ (diff.z < 0.0F ? -diff.z : diff.z);
		
		return absVal;
	}
	
	
	
	void Update ()
	{
		if (flatDistance (Car_dummy.position, mytransfrom.position) < 40) {
			// The heading is only recomputed while touching a surface-tagged collider; in the air
			// the last heading is kept.
			if(isgrounded){
				targetRotation = Quaternion.LookRotation (Car_dummy.position - mytransfrom.position);
			}
			
			mytransfrom.Translate (Vector3.forward * Time.deltaTime * Speed);
			mytransfrom.rotation = Quaternion.Lerp (mytransfrom.rotation, targetRotation, Time.deltaTime * 2.5f);
			
			
			
			
			
			// The wheels steer slowly while wheels[0] is within 35 degrees of straight. The block
			// below steers them faster once the body is within 14.5 degrees of the target heading.
			if (wheels [0].localEulerAngles.y > 325 || wheels [0].localEulerAngles.y < 35) {
				wheels [0].eulerAngles = new Vector3 (0, Mathf.LerpAngle (wheels [0].eulerAngles.y, targetRotation.eulerAngles.y, Time.deltaTime * 1.5f), 0);
				wheels [1].eulerAngles = new Vector3 (0, Mathf.LerpAngle (wheels [1].eulerAngles.y, targetRotation.eulerAngles.y, Time.deltaTime * 1.5f), 0);
			}
			if (Mathf.Abs (Mathf.DeltaAngle (mytransfrom.eulerAngles.y, targetRotation.eulerAngles.y)) < 14.5f) {
				wheels [0].eulerAngles = new Vector3 (0, Mathf.LerpAngle (wheels [0].eulerAngles.y, targetRotation.eulerAngles.y, Time.deltaTime * 4.5f), 0);
				wheels [1].eulerAngles = new Vector3 (0, Mathf.LerpAngle (wheels [1].eulerAngles.y, targetRotation.eulerAngles.y, Time.deltaTime * 4.5f), 0);
			}
			
			
			
			if (flatDistance (Car_dummy.position, mytransfrom.position) < 9.5f) {
				
				if (Speed > 0.8f) {
					Speed -= Time.deltaTime * 1.5f;
				}
				
			} else {
				if (Speed < 7) {
					Speed += Time.deltaTime * 2.5f;
				}
			}
		} else {
			
			// Out of range, any speed above 1 is dropped to 0.
			if (Speed > 1) {
				Speed = 0;
			}
		}
	}
	
	void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.tag == "Booster1") {
			Speed = 10f;
		}
		
	}
	
	void OnCollisionEnter (Collision col){
		if (col.gameObject.tag == "surface") {
			isgrounded=true;
		}
	}
	void OnCollisionExit (Collision col){
		if (col.gameObject.tag == "surface") {
			isgrounded=false;
		}
	}
}
