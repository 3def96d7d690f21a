using UnityEngine;

public class StartGame : MonoBehaviour {
	// Sound is on at launch, as AudioListener.volume starts at 1.
	public static bool toogle_sound = true;
}
