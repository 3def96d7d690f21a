using UnityEngine;

/// <summary>
/// The car-choice view; Selected_car is the player's car in the level's arrays.
/// </summary>
public class View2 : MonoBehaviour {
	public static int Selected_car;
}
