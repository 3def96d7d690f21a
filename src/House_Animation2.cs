using UnityEngine;

/// <summary>
/// A house and its physics dummy; Awake records where the dummy starts, so that a house whose
/// component is off has it too, for Car_Collison's reset.
/// </summary>
public class House_Animation2 : MonoBehaviour {
	public Transform House1_dummy;
	[HideInInspector]
	public Transform mytransfrom;
	[HideInInspector]
	public Vector3 Starting_Position, Starting_Rotation, velocity;

	void Awake () {
		mytransfrom = transform;
		Starting_Position = House1_dummy.localPosition;
		Starting_Rotation = House1_dummy.localEulerAngles;
	}
}
