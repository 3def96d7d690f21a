// Does the engine's part: starts at scene 0, runs the frames, builds each scene that is asked for,
// and plays one short run through the map screen and the level.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.First();
		View3 mapScreen = null;
		Car_Collison level = null;
		float sceneStart = 0, nextLine = 1;
		string loading = null;
		while (true)
		{
			float t = Time.time - sceneStart;
			// From half a second into MainScreen, View3's Action_Button_Map(1) is called on every
			// frame for as long as AIS.InputX.enabled stays true.
			if (mapScreen && t > 0.5f && AIS.InputX.enabled) mapScreen.Action_Button_Map(1);
			// From 13 s to 16 s the pointer is held at 75% across and 60% up, which is (960, 432)
			// on the 1280 by 720 screen; the device reports the press only on the frame after the
			// first Hold.
			if (level && t > 13 && t < 16) Input.Hold(new Vector3(Screen.width * 0.75f, Screen.height * 0.6f, 0));
			if (level && t >= 16 && Input.GetMouseButton(0)) Input.Release();
			if (level && t >= 16.5f && t < 16.6f) Input.PressKey(KeyCode.Escape);
			// A targetFrameRate of 0 or less, which is -1 at start, gives steps of 1/60 s.
			bool ended = Engine.Step(1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60));
			if (Time.time >= nextLine || mapScreen && mapScreen.tex_Loading.text != loading)
			{
				nextLine += Time.time >= nextLine ? 1 : 0;
				loading = mapScreen?.tex_Loading.text;
				Console.WriteLine(level ? Line(level) : $"MainScreen {Time.time:F1}s {loading}");
			}
			if (!ended) continue;

			Console.WriteLine($"-> {Application.loadedLevelName ?? "scene " + Application.loadedLevel}");
			sceneStart = Time.time;
			// A scene by index restarts at scene 0, and any name but MainScreen is taken as the
			// map; MainScreen after a level ends the run.
			if (Application.loadedLevelName == null) Scenes.First();
			else if (Application.loadedLevelName != "MainScreen") level = Scenes.Map();
			else if (level) return;
			else mapScreen = Scenes.MainScreen();
			if (!level) continue;
			mapScreen = null;
			Scenes.Land(level);
		}
	}

	static string Line(Car_Collison level)
	{
		Vector3 player = level.cars_dummy[0].transform.position, opponent = level.car_following_enemy_script.transform.position;
		return $"{Application.loadedLevelName} {Time.time:F0}s: speed {moveOnMouseClick.moveSpeed:F1} at {player}, opponent speed {CarFollowing.Speed:F1} at {(player - opponent).magnitude:F1}";
	}
}
