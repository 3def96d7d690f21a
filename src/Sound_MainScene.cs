/*
 * Starts the main screen's button, day or night sound by playing the AudioSource in the matching
 * field.
 */
using UnityEngine;

public class Sound_MainScene : MonoBehaviour {
	public AudioSource button, day, night;

	public void Play_Button_sound(){ button.Play(); }
	public void Play_Day_Sound(){ day.Play(); }
	public void Play_Night_Sound(){ night.Play(); }
}
