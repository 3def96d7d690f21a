using UnityEngine;

/// <summary>
/// The level's sounds, each on an AudioSource of its own; car is the engine.
/// </summary>
public class Sound : MonoBehaviour {
	public AudioSource button, ready, barrier, tree, poll, house, car;

	public void Play_Button_sound(){ button.Play(); }
	public void play_Ready_sound(){ ready.Play(); }
	public void Play_Barrier_sound(){ barrier.Play(); }
	public void Play_Tree_sound(){ tree.Play(); }
	public void Play_Poll_sound(){ poll.Play(); }
	public void Play_House_sound(){ house.Play(); }
	public void Mute_car_sound(){ car.mute = true; }
	public void Unmute_car_Sound(){ car.mute = false; }
}
