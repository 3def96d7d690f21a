/*
 * Drives each job through the real scenes with the LevelTest helpers. A test opens a level or the
 * home screen, then feeds touches, keys, or collision and trigger calls sent with SendMessage. It
 * steps the engine with Run, which takes 35 frames of 1/35 s per second, and then checks speeds,
 * flags, sounds and scene names. Statics such as StartGame.toogle_sound,
 * Car_Collison.islevelscreen and CarFollowing.Speed are shared between scenes. Some tests set them
 * before opening a scene, and some read them after Engine.Clear.
 */
using System.Collections.Generic;
using System.Linq;
using PRIDALIN;
using PRIDALIN.Promotion;
using com.adinapoli.AndroidNotifications;
using UnityEngine;
using Xunit;

// One test a job of shared/JOBS.md, on the example's scenes.
public class JobTests : LevelTest
{
	/// <summary>
	/// Screen point held as the driving touch. The tests rely only on the car speeding up while it
	/// is held.
	/// </summary>
	static readonly Vector3 FarAhead = new Vector3(640, 684, 0);

	[Fact]
	public void DriveTheCar()
	{
		var level = Level();
		var player = Player(level);
		var car = level.car_lerp_script[0];
		Input.Hold(FarAhead);
		// Holding gives 12.5 after one second and 22 to 22.3 after three seconds in all, so the
		// gain per second falls as speed grows.
		Run(1);
		Assert.Equal(12.5f, moveOnMouseClick.moveSpeed, 0.1f);
		Run(2);
		Assert.InRange(moveOnMouseClick.moveSpeed, 22f, 22.3f);
		// The lerped car body stays within 0.1 to 2 units of the physics dummy. Its shadow sits at
		// ground height under it, its wheels spin, and wheel index 4 copies the dummy's steered
		// wheel rotation.
		Assert.InRange((car.transform.position - player.transform.position).magnitude, 0.1f, 2);
		Assert.Equal(new Vector3(car.transform.position.x, 0, car.transform.position.z), car.shadow.position);
		Assert.NotEqual(0, car.Actual_Wheels[0].eulerAngles.x);
		Assert.Equal(player.wheels[0].localRotation, car.Actual_Wheels[4].localRotation);

		// The steered wheel is yawed by 20 degrees before release, so the next check shows it
		// straightened back to 0 once the touch ends.
		player.wheels[0].eulerAngles = new Vector3(0, 20, 0);
		float speed = moveOnMouseClick.moveSpeed;
		Input.Release();
		Run(1);
		// After release the speed falls by 7.5 in the first second, and two more seconds bring it
		// to exactly 0.
		Assert.Equal(speed - 7.5f, moveOnMouseClick.moveSpeed, 0.1f);
		Assert.Equal(0, player.wheels[0].eulerAngles.y, 0.01f);
		Run(2);
		Assert.Equal(0, moveOnMouseClick.moveSpeed);

		car.transform.position = player.transform.position = new Vector3(0, 2.5f, 0);
		// Heading 357 sits just short of the 0/360 wrap. The same 12.5 after one second shows that
		// the wrap leaves acceleration unchanged.
		player.transform.rotation = Quaternion.Euler(0, 357, 0); // on heading across north
		Input.Hold(FarAhead);
		Run(1);
		Assert.Equal(12.5f, moveOnMouseClick.moveSpeed, 0.1f);
	}

	[Fact]
	public void HitsWhileDriving()
	{
		var level = Level();
		var player = Player(level);
		var sound = level.s;
		var booster = Thing("Booster1");
		// Thing makes a tagged collider at (3, 2, 8), so only the tag picks the branch that the
		// player dummy takes.
		level.cars_dummy[0].SendMessage("OnTriggerEnter", Thing("Bound_Collider"));
		Assert.True(player.iscolbound && sound.barrier.isPlaying);
		// The booster is hit at speed 16 because the rule test shows it gives nothing at 1.1. Here
		// it sets speed to 30, starts both nitro emissions and clears the barrier flag.
		moveOnMouseClick.moveSpeed = 16;
		level.cars_dummy[0].SendMessage("OnTriggerEnter", booster);
		Assert.Equal(30, moveOnMouseClick.moveSpeed);
		Assert.True(player.nos1.enableEmission && player.nos2.enableEmission);
		Assert.False(player.iscolbound);
		// While boosting, a further barrier does not set iscolbound again.
		level.cars_dummy[0].SendMessage("OnTriggerEnter", Thing("Bound_Collider"));
		Assert.False(player.iscolbound);
		level.cars_dummy[0].SendMessage("OnTriggerExit", booster);
		Scenes.Land(level);
		Assert.False(player.nos1.enableEmission || player.nos2.enableEmission);

		// Hitting the chasing enemy sets speed to 15 and freezes the dummy's rigidbody rotation
		// until the collision ends.
		var enemy = new Collision(level.car_following_enemy_script.gameObject);
		level.cars_dummy[0].SendMessage("OnCollisionEnter", enemy);
		Assert.Equal(15, moveOnMouseClick.moveSpeed);
		Assert.True(level.cars_dummy[0].GetComponent<Rigidbody>().freezeRotation);
		level.cars_dummy[0].SendMessage("OnCollisionExit", enemy);
		Assert.False(level.cars_dummy[0].GetComponent<Rigidbody>().freezeRotation);

		var tree = Thing("Trees_Dummy");
		// The tree particle moves to the tree at (3, 2, 8), and its emission is off again within
		// 0.6 seconds.
		level.cars_dummy[0].SendMessage("OnCollisionEnter", new Collision(tree.gameObject));
		Assert.True(sound.tree.isPlaying && player.pstree.enableEmission);
		Assert.Equal(tree.transform.position, player.Treeparticle.position);
		Run(0.6f);
		Assert.False(player.pstree.enableEmission);
		// Light poles and houses each play their own sound, told apart by tag alone.
		foreach (var tag in new[] { "Light_Poll_Dummy", "House1_Dummy" })
			level.cars_dummy[0].SendMessage("OnCollisionEnter", new Collision(Thing(tag).gameObject));
		Assert.True(sound.poll.isPlaying && sound.house.isPlaying);
	}

	[Fact]
	public void LevelStart()
	{
		// Device input is switched off first, to show that demo 0 keeps it off while demo 1 turns
		// it on by 2.6 seconds.
		InputX.enabled = false;
		var level = Level(demo: 0);
		Assert.True(level.s.ready.isPlaying);
		Assert.Equal(35, Application.targetFrameRate);
		// With demo 0, the demo script starts between 2.4 and 2.6 seconds after the level opens.
		Run(2.4f);
		Assert.False(Player(level).demoscript.enabled);
		Run(0.2f);
		Assert.True(Player(level).demoscript.enabled);
		Assert.False(InputX.enabled);

		Engine.Clear();
		level = Level(demo: 1);
		Run(2.6f);
		Assert.False(Player(level).demoscript.enabled);
		Assert.True(InputX.enabled);
	}

	[Fact]
	public void GuidedDemo()
	{
		InputX.enabled = false;
		var help = Player(Level(demo: 0)).demoscript;
		// By 2.6 seconds the settings panel and the right-side button are hidden, and the demo
		// drives a simulated pointer drawn with the hand texture.
		Run(2.6f);
		Assert.False(help.Setting_panel.activeSelf || help.Right_sideButton.activeSelf);
		Assert.True(InputX.simulationEnabled);
		Assert.Same(help.handTexture, InputX.mousePointerTexture);
		// About 4.1 seconds in, the simulated button is down at height 576 with an x other than
		// 640, and the car has reached at least 5.
		Run(1.5f);
		Assert.True(InputX.GetMouseButton(0));
		Assert.Equal(576, InputX.mousePosition.y);
		Assert.NotEqual(640, InputX.mousePosition.x);
		Assert.True(moveOnMouseClick.moveSpeed >= 5);
		// By 12.7 seconds in all the demo has ended. Simulation is off and the script disabled,
		// device input and both buttons are back, and the car has stopped.
		Run(8.6f);
		Assert.False(InputX.simulationEnabled || help.enabled);
		Assert.True(InputX.enabled && help.Setting_panel.activeSelf && help.Right_sideButton.activeSelf);
		Assert.Equal(0, moveOnMouseClick.moveSpeed);
	}

	[Fact]
	public void OpponentChase()
	{
		var level = Level();
		var enemy = level.car_following_enemy_script;
		// After one second the chaser's shared speed is 2.5 and its z is above -20.
		Run(1);
		Assert.Equal(2.5f, CarFollowing.Speed, 0.1f);
		Assert.True(enemy.transform.position.z > -20);
		// Placing the player 15 along z raises the chaser to 7–7.1 within 2.5 seconds. Its lerped
		// body stays within 1 unit of it and spins its wheels.
		level.cars_dummy[0].transform.position = new Vector3(0, 2.5f, 15);
		Run(2.5f);
		Assert.InRange(CarFollowing.Speed, 7, 7.1f);
		var car = level.car_lerp_enemy_script;
		Assert.InRange((car.transform.position - enemy.transform.position).magnitude, 0.1f, 1);
		Assert.NotEqual(0, car.Actual_Wheels[0].eulerAngles.x);
		// A booster trigger sent to the chaser sets the shared speed to exactly 10.
		enemy.gameObject.SendMessage("OnTriggerEnter", Thing("Booster1"));
		Assert.Equal(10, CarFollowing.Speed);
	}

	[Fact]
	public void SettingsPanel()
	{
		var level = Level();
		var home = level.Btn_Home.localPosition;
		// The first call slides the three buttons onto their targat markers within 0.4 seconds.
		// The second call slides all three back to where Btn_Home started.
		level.Action_Button_Setting();
		Assert.True(level.s.button.isPlaying);
		Run(0.4f);
		Assert.Equal(level.targat_home.localPosition, level.Btn_Home.localPosition);
		Assert.Equal(level.targat_sound.localPosition, level.Btn_Sound.localPosition);
		Assert.Equal(level.targat_share.localPosition, level.Btn_Share.localPosition);
		level.Action_Button_Setting();
		Run(0.4f);
		Assert.Equal(home, level.Btn_Home.localPosition);
		Assert.Equal(home, level.Btn_Sound.localPosition);
		Assert.Equal(home, level.Btn_Share.localPosition);
	}

	[Fact]
	public void SoundButton()
	{
		// toogle_sound outlives Engine.Clear, so the reloaded level still shows the off texture
		// until the second press.
		StartGame.toogle_sound = true;
		var level = Level();
		level.Action_Button_Sound();
		Assert.Equal(0, AudioListener.volume);
		Assert.False(StartGame.toogle_sound);
		Assert.Equal("image/setting/soundof", level.bt_sound.GetComponent<Renderer>().material.mainTexture.name);
		Engine.Clear();
		level = Level();
		Assert.Equal("image/setting/soundof", level.bt_sound.GetComponent<Renderer>().material.mainTexture.name);
		level.Action_Button_Sound();
		Assert.Equal(1, AudioListener.volume);
		Assert.True(StartGame.toogle_sound);
		Assert.Equal("image/setting/soundon", level.bt_sound.GetComponent<Renderer>().material.mainTexture.name);
	}

	[Fact]
	public void PauseButton()
	{
		var level = Level();
		var enemy = level.car_following_enemy_script.transform;
		// Pause deactivates the player dummy, disables both lerp scripts and mutes the car sound.
		// The enemy holds still for half a second and moves again after the second press.
		level.Action_Button_Pause();
		Assert.Equal("image/setting/play", level.bt_pause.GetComponent<Renderer>().material.mainTexture.name);
		Assert.False(level.cars_dummy[0].activeSelf || level.car_lerp_script[0].enabled || level.car_lerp_enemy_script.enabled);
		Assert.True(level.s.car.mute);
		var at = enemy.position;
		Run(0.5f);
		Assert.Equal(at, enemy.position);
		level.Action_Button_Pause();
		Assert.Equal("image/setting/pause", level.bt_pause.GetComponent<Renderer>().material.mainTexture.name);
		Assert.True(level.cars_dummy[0].activeSelf && level.car_lerp_script[0].enabled && level.car_lerp_enemy_script.enabled);
		Assert.False(level.s.car.mute);
		Run(0.5f);
		Assert.NotEqual(at, enemy.position);
	}

	[Fact]
	public void ResetButton()
	{
		var level = Level();
		var house = GameObject.FindGameObjectsWithTag("House1")[0].GetComponent<House_Animation2>();
		var start = house.House1_dummy.position;
		// The house dummy is shifted, turned 30 degrees and given a velocity, so Reset has
		// position, yaw and velocity to undo.
		house.House1_dummy.position += new Vector3(2, 0, 1);
		house.House1_dummy.eulerAngles = new Vector3(0, 30, 0);
		house.transform.position = house.House1_dummy.position;
		house.velocity = Vector3.one;
		level.Action_Button_Reset();
		Assert.Equal(start, house.House1_dummy.position);
		Assert.Equal(start, house.transform.position);
		Assert.Equal(0, house.House1_dummy.eulerAngles.y, 0.01f);
		Assert.False(house.House1_dummy.GetComponent<Collider>().enabled);
		Assert.Equal(Vector3.zero, house.velocity);
		// Reset also raises Car_Collison.Reset and freezes the dummy's rotation, and both clear
		// within 1.6 seconds.
		Assert.True(Car_Collison.Reset && level.cars_dummy[0].GetComponent<Rigidbody>().freezeRotation);
		Run(1.6f);
		Assert.False(Car_Collison.Reset || level.cars_dummy[0].GetComponent<Rigidbody>().freezeRotation);
	}

	[Fact]
	public void LeavingTheLevel()
	{
		var level = Level();
		moveOnMouseClick.moveSpeed = 10;
		// Home zeroes the speed and clears islevelscreen. The scene load shows up as Engine.Step
		// returning true on the next frame.
		level.Action_Button_Home();
		Assert.True(level.s.button.isPlaying);
		Assert.Equal(0, moveOnMouseClick.moveSpeed);
		Assert.False(Car_Collison.islevelscreen);
		Assert.True(Engine.Step(1f / 35));
		Assert.Equal("MainScreen", Application.loadedLevelName);

		level = Level();
		// Escape also loads MainScreen, but it leaves islevelscreen true.
		Input.PressKey(KeyCode.Escape);
		Assert.True(Engine.Step(1f / 35));
		Assert.Equal("MainScreen", Application.loadedLevelName);
		Assert.True(Car_Collison.islevelscreen);

		level = Level();
		// wait_for_second moves the UI camera to x 339.5849 and mutes the car. Action_Button_Back3
		// returns the camera and unmutes, but after a pause the car stays muted.
		level.gameObject.SendMessage("wait_for_second");
		Assert.Equal(339.5849f, level.ui_cam.transform.position.x);
		Assert.True(level.s.car.mute);
		level.gameObject.SendMessage("Action_Button_Back3");
		Assert.Equal(320.9485f, level.ui_cam.transform.position.x);
		Assert.False(level.s.car.mute);
		level.Action_Button_Pause();
		level.gameObject.SendMessage("wait_for_second");
		level.gameObject.SendMessage("Action_Button_Back3");
		Assert.True(level.s.car.mute);
	}

	[Fact]
	public void HomeScreen()
	{
		// Only the title key is translated, so the notification text stays in its source wording.
		PRIDALINLocalizationExtended.translations[PRIDALINLocalizationExtended.language] = new Dictionary<string, string> { ["Kids Car"] = "title" };
		Car_Collison.islevelscreen = false;
		Scenes.First();
		Engine.Step(1f / 60);
		// The counters are read after scene 0 has made the promotion object. Opening MainScreen
		// with islevelscreen false adds one to each and loads no scene.
		int starts = PRIDALINPromotion.Instance.gameStarts, views = PRIDALINExitPopupInteraction.homeViewsStarted;
		Scenes.MainScreen();
		Assert.False(Engine.Step(1f / 60));
		Assert.Equal("title", PRIDALINAndroidNotification.Instance.title);
		Assert.Equal("Play free Kids Car Games,Check out all our Cool Cars", PRIDALINAndroidNotification.Instance.text);
		Assert.Equal("More", MoreButtonManager.instance.moreButton.name);
		Assert.Equal(starts + 1, PRIDALINPromotion.Instance.gameStarts);
		Assert.Equal(views + 1, PRIDALINExitPopupInteraction.homeViewsStarted);
	}

	[Fact]
	public void MapScreen()
	{
		var view3 = Home();
		// Map 1 plays the button and day sounds, not night, and disables device input.
		view3.Action_Button_Map(1);
		Assert.True(view3.s.button.isPlaying && view3.s.day.isPlaying);
		Assert.False(view3.s.night.isPlaying || InputX.enabled);
		Run(1.5f);
		Assert.True(view3.txt_load.activeSelf);
		var shown = new List<string>();
		// The loading text is recorded after every frame, including the one whose step loads the
		// map. The 100-frame cap ends the loop if the load never finishes.
		for (bool ended = false; !ended && shown.Count < 100; shown.Add(view3.tex_Loading.text)) ended = Engine.Step(1f / 35);
		// Nulls and repeats are dropped, and the percentages must come in this order, with no 90%.
		Assert.Equal(new[] { "10%", "20%", "30%", "40%", "50%", "60%", "70%", "80%", "100%" }, shown.Where(s => s != null).Distinct());
		Assert.EndsWith("Map1", Application.loadedLevelName);

		Engine.Clear();
		InputX.enabled = true;
		view3 = Home();
		// Escape on the home screen plays the button sound, enables v2 in place of View3 and moves
		// the camera.
		Input.PressKey(KeyCode.Escape);
		Engine.Step(1f / 60);
		Assert.True(view3.s.button.isPlaying && view3.v2.enabled);
		Assert.False(view3.enabled);
		Assert.Equal(new Vector3(18.45728f, 0f, -10f), view3.cam.transform.position);
	}
}
