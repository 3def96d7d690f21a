/*
 * Checks the edge rules behind the jobs, each test starting from the LevelTest set-up. Touches
 * that land on a button give no speed, and steering does nothing in the air. The barrier pins the
 * speed, and the chaser stops when far and slows when near. Reset skips some houses, and the back
 * key and home hooks sometimes do nothing.
 */
using PRIDALIN;
using PRIDALIN.Promotion;
using UnityEngine;
using Xunit;

// The rules, branches and error paths that the jobs rest on.
public class RuleTests : LevelTest
{
	[Fact]
	public void SteeringWaitsForAButtonPressToEndKeepsItsHeadingInTheAirAndSlowsOffHeading()
	{
		var level = Level();
		var player = level.cars_dummy[0].transform;
		Input.Hold(new Vector3(1201, 641, 0)); // on the pause button, as the UI camera sees it
		Run(0.5f);
		// A hold on the button gives no speed at all over half a second.
		Assert.Equal(0, moveOnMouseClick.moveSpeed);
		Input.Release();
		Run(0.1f);
		// Ending contact with the surface leaves the car in the air, where a hold at the right
		// edge keeps the heading at 0.
		level.cars_dummy[0].SendMessage("OnCollisionExit", new Collision(GameObject.FindGameObjectsWithTag("surface")[0]));
		Input.Hold(new Vector3(1280, 360, 0));
		Run(0.5f);
		Assert.Equal(0, player.eulerAngles.y);
		Scenes.Land(level);
		// Back on the ground at speed 10, the same hold turns the car 10 to 90 degrees in half a
		// second and trims the speed to about 9.4.
		moveOnMouseClick.moveSpeed = 10;
		Run(0.5f);
		Assert.Equal(9.4f, moveOnMouseClick.moveSpeed, 0.1f);
		Assert.InRange(player.eulerAngles.y, 10, 90);
	}

	[Fact]
	public void BarrierHoldsTheCarAndASlowBoosterGivesNothing()
	{
		var level = Level();
		Input.Hold(new Vector3(640, 684, 0));
		Run(0.5f);
		level.cars_dummy[0].SendMessage("OnTriggerEnter", Thing("Bound_Collider"));
		Run(0.5f);
		// After the barrier, the speed is pinned at exactly 1.1. A booster at that speed changes
		// nothing, and the barrier flag stays set.
		Assert.Equal(1.1f, moveOnMouseClick.moveSpeed);
		level.cars_dummy[0].SendMessage("OnTriggerEnter", Thing("Booster1"));
		Assert.Equal(1.1f, moveOnMouseClick.moveSpeed);
		Assert.True(Player(level).iscolbound);
		Input.Release();
		Run(0.1f);
		Assert.Equal(0, moveOnMouseClick.moveSpeed);
	}

	[Fact]
	public void OpponentStopsFarAwayAndBrakesClose()
	{
		var level = Level();
		var player = level.cars_dummy[0].transform;
		Run(1);
		// With the player at (30, 2.5, 30), the chaser stops within 0.1 seconds.
		player.position = new Vector3(30, 2.5f, 30);
		Run(0.1f);
		Assert.Equal(0, CarFollowing.Speed);
		CarFollowing.Speed = 3;
		// With the player five units ahead, a speed of 3 falls to 1.5 in one second and to
		// 0.75–0.8 after two more.
		player.position = level.car_following_enemy_script.transform.position + new Vector3(0, 0, 5);
		Run(1);
		Assert.Equal(1.5f, CarFollowing.Speed, 0.1f);
		Run(2);
		Assert.InRange(CarFollowing.Speed, 0.75f, 0.8f);
	}

	[Fact]
	public void ResetLeavesAnimatedAndBarelyMovedHouses()
	{
		var level = Level();
		var houses = GameObject.FindGameObjectsWithTag("House1");
		var animated = houses[0].GetComponent<House_Animation2>();
		var barelyMoved = houses[1].GetComponent<House_Animation2>();
		// Reset leaves an enabled house alone, velocity included. A house moved 0.01 on x and z
		// keeps its place and collider, but its velocity is zeroed.
		animated.enabled = true;
		animated.House1_dummy.position += Vector3.one;
		barelyMoved.House1_dummy.position += new Vector3(0.01f, 0, 0.01f);
		animated.velocity = barelyMoved.velocity = Vector3.one;
		level.Action_Button_Reset();
		Assert.Equal(animated.Starting_Position + Vector3.one, animated.House1_dummy.position);
		Assert.Equal(Vector3.one, animated.velocity);
		Assert.Equal(barelyMoved.Starting_Position + new Vector3(0.01f, 0, 0.01f), barelyMoved.House1_dummy.position);
		Assert.True(barelyMoved.House1_dummy.GetComponent<Collider>().enabled);
		Assert.Equal(Vector3.zero, barelyMoved.velocity);
	}

	[Fact]
	public void BackKeyWaitsForTheDemoAndAnEarlyLevelGoesHome()
	{
		Level(demo: 0);
		Run(3.6f);
		// Escape 3.6 seconds into a demo-0 level loads no scene.
		Input.PressKey(KeyCode.Escape);
		Assert.False(Engine.Step(1f / 35));

		Engine.Clear();
		// A map opened on a just-cleared engine, without Level's one-second step and landing,
		// loads MainScreen on its first frame.
		Scenes.Map();
		Assert.True(Engine.Step(1f / 35));
		Assert.Equal("MainScreen", Application.loadedLevelName);
	}

	[Fact]
	public void HomeScreenWithoutPromotionOrAfterTheBackKeyRunsNoHook()
	{
		Home();
		int starts = PRIDALINPromotion.Instance.gameStarts, views = PRIDALINExitPopupInteraction.homeViewsStarted;
		Engine.Clear();
		// With islevelscreen true, neither counter moves.
		Car_Collison.islevelscreen = true;
		Scenes.MainScreen();
		Engine.Step(1f / 60);
		Assert.Equal(starts, PRIDALINPromotion.Instance.gameStarts);
		Assert.Equal(views, PRIDALINExitPopupInteraction.homeViewsStarted);

		// Without the promotion object, MainScreen loads scene 0 on its first frame and the views
		// counter stays put.
		PRIDALINPromotion.Instance = null;
		Engine.Clear();
		Car_Collison.islevelscreen = false;
		Scenes.MainScreen();
		Assert.True(Engine.Step(1f / 60));
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(views, PRIDALINExitPopupInteraction.homeViewsStarted);
	}

	[Fact]
	public void MapTwoPlaysTheNightSound()
	{
		var view3 = Home();
		// Map 2 plays the night sound instead of the day sound.
		view3.Action_Button_Map(2);
		Assert.True(view3.s.night.isPlaying);
		Assert.False(view3.s.day.isPlaying);
	}
}
