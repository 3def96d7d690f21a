using PRIDALIN;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a cleared engine, with the device's input let through.
public abstract class LevelTest
{
	protected LevelTest()
	{
		Engine.Clear();
		InputX.enabled = true;
		InputX.simulationEnabled = false;
		moveOnMouseClick.moveSpeed = 0;
	}

	protected static void Run(float seconds)
	{
		for (int i = 0; i < seconds * 35; i++) Engine.Step(1f / 35);
	}

	// The map, opened past the first second, with both cars on the ground and Start run.
	protected static Car_Collison Level(int demo = 1)
	{
		Engine.Step(1);
		moveOnMouseClick.demo = demo;
		var level = Scenes.Map();
		Scenes.Land(level);
		Engine.Step(1f / 35);
		return level;
	}

	// MainScreen, after scene 0 has made the promotion object.
	protected static View3 Home()
	{
		Scenes.First();
		Engine.Step(1f / 60);
		var view3 = Scenes.MainScreen();
		Engine.Step(1f / 60);
		return view3;
	}

	protected static moveOnMouseClick Player(Car_Collison level) => level.cars_dummy[0].GetComponent<moveOnMouseClick>();

	protected static Collider Thing(string tag)
	{
		var thing = new GameObject(tag) { tag = tag };
		thing.transform.position = new Vector3(3, 2, 8);
		return thing.AddComponent<Collider>();
	}
}
