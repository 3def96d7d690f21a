/*
 * Drives a car toward the pointer while the primary button is held, unless the press began on a
 * UI_Button collider seen by uicamera. The pointer is projected onto a flat plane through the car
 * to set a target heading; the body and front wheels turn toward it, and speed rises only when
 * nearly aligned. Trigger and collision callbacks set flags for barriers, boosters, ground and
 * enemies that the steering loop reads. moveSpeed and demo are static, so every instance shares
 * them and they are not reset with the component.
 */
using UnityEngine;

public class moveOnMouseClick : MonoBehaviour {
    private Transform myTransform;
	private float destinationDistance;
	public static float moveSpeed;
	public Transform[] wheels;
	public Transform cartransform;
	public Camera uicamera;
	public ParticleSystem nos1;
	public ParticleSystem nos2;
	public Transform Treeparticle;
	public ParticleSystem pstree;
	public Sound s;
	public Help demoscript;
	/// <summary>
	/// The first Enable_input call sees 0 and turns on the help script instead of input; later
	/// calls turn input on directly.
	/// </summary>
	public static int demo;
	private bool mouse_click_up;
	private Quaternion targetRotation;
	private RaycastHit hit;
	private bool buttonclick=false;
	public bool iscolbound;
	private bool isboost1;
	private bool isonbooster;
	private bool isgrounded;
	private bool istouchenemy;
	void Start()
	{
		s.play_Ready_sound();
		myTransform = transform;
		isboost1 = false;
		iscolbound = false;
		Application.targetFrameRate = 35;
		Invoke("Enable_input",2.5f);
	}

	void Enable_input()
	{
		if(demo==0)
		{
				demoscript.enabled=true;
				demo=1;
				Debug.Log("demo enable");
		}
		else {
			Debug.Log("demo disable");
			AIS.InputX.enabled = true;
		}
	}
	void Update() {
		if (AIS.InputX.GetMouseButtonDown(0)) 
		{
			// A press starting on a UI_Button sets buttonclick, which blocks driving until
			// release.
			hit = new RaycastHit();
			Ray r = uicamera.ScreenPointToRay(AIS.InputX.mousePosition);
			if (Physics.Raycast(r,out hit)) 
			{
					if(hit.collider.tag == "UI_Button")
					{
						buttonclick = true;
					}
			}
		}
        if(AIS.InputX.GetMouseButton(0) && !buttonclick)
		{
			mouse_click_up = false;
			if(moveSpeed <=0)
			{
				moveSpeed = 5f;
			}
			Plane ground = new Plane(Vector3.up,cartransform.position);
			Ray ray = Camera.main.ScreenPointToRay(AIS.InputX.mousePosition);
			float rayDistance = 0;
			if (ground.Raycast (ray, out rayDistance)) 
			{
				Vector3 point = ray.GetPoint (rayDistance);
				// Heading only changes on the ground or a booster, so in the air the car keeps its
				// last target.
				if(isgrounded || isonbooster)
				{
					targetRotation = Quaternion.LookRotation(point - cartransform.position);
				}
				// Wheels follow slowly only while their local yaw is within 35 degrees of
				// straight, e.g. 340 or 20 but not 90; near the target heading they follow three
				// times faster.
				if(wheels[0].localEulerAngles.y > 325f || wheels[0].localEulerAngles.y < 35f)
				{
				    wheels[0].eulerAngles = new Vector3( 0f, Mathf.LerpAngle(wheels[0].eulerAngles.y, targetRotation.eulerAngles.y, Time.deltaTime*1.5f), 0f);
					wheels[1].eulerAngles = new Vector3( 0f, Mathf.LerpAngle(wheels[1].eulerAngles.y, targetRotation.eulerAngles.y, Time.deltaTime*1.5f), 0f);
				}
				if(Mathf.Abs(Mathf.DeltaAngle(myTransform.eulerAngles.y, targetRotation.eulerAngles.y))<14.5f)
				{
				    wheels[0].eulerAngles = new Vector3( 0f, Mathf.LerpAngle(wheels[0].eulerAngles.y, targetRotation.eulerAngles.y, Time.deltaTime*4.5f), 0f);
					wheels[1].eulerAngles = new Vector3( 0f, Mathf.LerpAngle(wheels[1].eulerAngles.y, targetRotation.eulerAngles.y, Time.deltaTime*4.5f), 0f);
				}
				// Within 5.5 degrees of the target, speed grows 7.5 per second up to about 22
				// unless a barrier or enemy blocks it; otherwise it decays 1.2 per second toward
				// 5.
				if(Mathf.Abs(Mathf.DeltaAngle(myTransform.eulerAngles.y, targetRotation.eulerAngles.y))<5.5f)
				{
					if(!iscolbound && !istouchenemy)
					{
						if(moveSpeed < 22f )
						{
							moveSpeed += Time.deltaTime*7.5f;
						}
					}
				}
				else
				{
					if(moveSpeed>5)
						moveSpeed -= Time.deltaTime*1.2f;
				}
				if(iscolbound)
				{
					moveSpeed = 1.1f;
				}
			}
		}
        // Movement and turning run every frame, so the car coasts on moveSpeed after release.
        myTransform.Translate(Vector3.forward * Time.deltaTime * moveSpeed);
        myTransform.rotation = Quaternion.Lerp(myTransform.rotation, targetRotation, Time.deltaTime*2.5f);
		if(AIS.InputX.GetMouseButtonUp(0))
		{
			mouse_click_up = true;
			buttonclick = false;
		}
		if(mouse_click_up)
		{
			// After release speed drops 7.5 per second, clamped at 0: from 22 it stops in about 3
			// seconds, at once on a barrier.
			if(moveSpeed >= 0)
			{
				moveSpeed -= Time.deltaTime*7.5f;
			}
			if(moveSpeed <= 0)
			{
				moveSpeed = 0;
			}
			wheels[0].rotation = Quaternion.Euler(0f,myTransform.eulerAngles.y,0f);
			wheels[1].rotation = Quaternion.Euler(0f,myTransform.eulerAngles.y,0f);
			if(iscolbound)
			{
				moveSpeed = 0;
			}
		}
    }
	void OnTriggerEnter(Collider col)
	{
		// While isboost1 is set, barriers do not set the block flag.
		if(col.transform.gameObject.tag == "Bound_Collider" && !isboost1)
		{
			iscolbound = true;
			s.Play_Barrier_sound();
		}

		if(col.transform.gameObject.tag == "Booster1")
		{
			isonbooster = true;
			if(iscolbound)
			{
				// A booster fires only above speed 15, jumping to 30, lighting both nitro emitters
				// and clearing any barrier block.
				if(moveSpeed >15f)
				{
					iscolbound = false;
					moveSpeed = 30f;
					isboost1 = true;
					nos1.enableEmission = true;
					nos2.enableEmission = true;
				}
			}
			else
			{
				if(moveSpeed >15f)
				{
					moveSpeed = 30f;
					isboost1 = true;
					nos1.enableEmission = true;
					nos2.enableEmission = true;
				}
			}
		}
	}
	void OnTriggerExit(Collider col)
	{
		if(col.transform.gameObject.tag == "Bound_Collider")
		{
			iscolbound = false;
		}
		if(col.transform.gameObject.tag == "Booster1")
		{
			isboost1 = false;
			isonbooster = false;
        }
    }
	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.tag == "surface")
		{
			isgrounded = true;
			nos1.enableEmission = false;
			nos2.enableEmission = false;
		}
		if(col.gameObject.tag == "enemy")
		{
			GetComponent<Rigidbody>().freezeRotation = true;
			// Hitting an enemy halves speed, e.g. 20 to 10, and stops acceleration until contact
			// ends.
			moveSpeed = moveSpeed/2;
			istouchenemy = true;
		}
		if(col.gameObject.tag == "Trees_Dummy")
		{
			s.Play_Tree_sound();
			Treeparticle.position = col.transform.position;
			Treeparticle.rotation = col.transform.rotation;
			pstree.enableEmission = true;
			Invoke("stop_leaveanim",0.5f);
		}
		if(col.gameObject.tag == "Light_Poll_Dummy")
		{
			s.Play_Poll_sound();
		}
		if(col.gameObject.tag == "House1_Dummy")
		{
            s.Play_House_sound();
		}
		if(col.gameObject.tag == "Others_Dummy")
		{
            s.Play_Barrier_sound();
        }
    }
	void stop_leaveanim()
	{
		pstree.enableEmission = false;
	}
	void OnCollisionExit(Collision col)
	{
		if(col.gameObject.tag == "surface")
		{
			isgrounded = false;
        }
		if(col.gameObject.tag == "enemy")
		{
			GetComponent<Rigidbody>().freezeRotation = false;
			istouchenemy = false;
        }
		if(col.gameObject.tag == "Trees_Dummy")
		{
			Treeparticle.position = col.transform.position;
			pstree.enableEmission = false;
		}
	}
}
