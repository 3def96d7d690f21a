// Does the engine's part for the scenes that the scripts name: builds each in code, wired as the
// scripts expect.
using System.Linq;
using PRIDALIN;
using PRIDALIN.Promotion;
using UnityEngine;

public static class Scenes
{
	// Scene 0: the promotion object, then MainScreen.
	public static void First()
	{
		// LoadLevel only marks the scene as ending, so the first Engine.Step still runs this
		// object's Awake, which sets the static Instance, before the scene is cleared.
		new GameObject("Promotion").AddComponent<PRIDALINPromotion>();
		Application.LoadLevel("MainScreen");
	}

	public static View3 MainScreen()
	{
		var screen = new GameObject("MainScreen");
		var home = screen.AddComponent<HomeManager>();
		home.moreBtn = new GameObject("More");
		home.moreBtn.AddComponent<Renderer>();
		var view3 = screen.AddComponent<View3>();
		view3.cam = new GameObject("Camera") { tag = "MainCamera" }.AddComponent<Camera>();
		view3.v2 = screen.AddComponent<View2>();
		// Disabled, so Engine.Step runs View2's Awake but not its Start or Update until something
		// enables it.
		view3.v2.enabled = false;
		view3.s = Sounds(screen.AddComponent<Sound_MainScene>());
		view3.tex_Loading = new GameObject("Loading").AddComponent<TextMesh>();
		view3.txt_load = view3.tex_Loading.gameObject;
		return view3;
	}

	// The map that View3 loads, whatever its index.
	public static Car_Collison Map()
	{
		// This is a 1000 by 1000 slab one unit thick, with its top face at y 0; Land finds it by
		// the surface tag.
		Box("Ground", "surface", new Vector3(0, -0.5f, 0), new Vector3(1000, 1, 1000));
		var main = new GameObject("Main Camera") { tag = "MainCamera" };
		main.AddComponent<Camera>();
		main.transform.position = new Vector3(0, 30, -25);
		// Pitched 45 degrees down from (0, 30, -25), the camera looks at the ground at (0, 0, 5).
		main.transform.rotation = Quaternion.Euler(45, 0, 0);
		var ui = new GameObject("UI Camera").AddComponent<Camera>();
		ui.transform.position = new Vector3(320.9485f, 10.44022f, -201.4057f);
		var level = new GameObject("Level");
		var sound = Sounds(level.AddComponent<Sound>());

		var help = level.AddComponent<Help>();
		help.enabled = false;
		help.handTexture = new Texture2D { name = "hand" };
		help.XChange = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.3f, 0.25f), new Keyframe(0.6f, -0.25f));
		help.Setting_panel = new GameObject("Setting panel");
		help.Right_sideButton = new GameObject("Right side buttons");

		// Centred 2.5 up and one unit thick, the box's bottom starts 2 above the ground; Land
		// reports the landing as a message, not through physics.
		var dummy = Box("Car", "Player", new Vector3(0, 2.5f, 0), new Vector3(2, 1, 4));
		dummy.AddComponent<Rigidbody>();
		var player = dummy.AddComponent<moveOnMouseClick>();
		player.wheels = Transforms(2);
		var car = Trail<Car_Lerp>(dummy, player.wheels);
		player.cartransform = car.transform;
		player.uicamera = ui;
		player.nos1 = new GameObject("Nitro").AddComponent<ParticleSystem>();
		player.nos2 = new GameObject("Nitro").AddComponent<ParticleSystem>();
		player.pstree = new GameObject("Leaves").AddComponent<ParticleSystem>();
		player.Treeparticle = player.pstree.transform;
		player.s = sound;
		player.demoscript = help;

		var enemyDummy = Box("Opponent", "enemy", new Vector3(0, 2.5f, -20), new Vector3(2, 1, 4));
		var enemy = enemyDummy.AddComponent<CarFollowing>();
		enemy.Cars_Targat = new[] { dummy.transform };
		enemy.wheels = Transforms(2);

		for (int i = 0; i < 2; i++)
		{
			// The houses stand at x -15 and 15, 40 ahead, and each 6-unit dummy, centred at y 3,
			// rests on the ground.
			var houseDummy = Box("House dummy", "House1_Dummy", new Vector3(30 * i - 15, 3, 40), new Vector3(6, 6, 6));
			var house = new GameObject("House") { tag = "House1" }.AddComponent<House_Animation2>();
			house.transform.position = houseDummy.transform.position;
			house.House1_dummy = houseDummy.transform;
			// Disabled, but Engine.Step calls Awake regardless of enabled, and House1_dummy is set
			// before that first frame, so the start pose is recorded.
			house.enabled = false;
		}

		var buttons = level.AddComponent<Car_Collison>();
		buttons.s = sound;
		buttons.ui_cam = ui;
		buttons.anim_curve_buttons = new PRIDALINAnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		// Setting, Home, Sound and Share all start at the same spot (-9, 4.5), and the targets run
		// down from there in steps of 2; Setting and Reset are kept in no field.
		Button(ui, "Setting", -9, 4.5f);
		buttons.Btn_Home = Button(ui, "Home", -9, 4.5f).transform;
		buttons.Btn_Sound = Button(ui, "Sound", -9, 4.5f).transform;
		buttons.Btn_Share = Button(ui, "Share", -9, 4.5f).transform;
		buttons.targat_home = Spot(ui, "Home target", -9, 2.5f);
		buttons.targat_sound = Spot(ui, "Sound target", -9, 0.5f);
		buttons.targat_share = Spot(ui, "Share target", -9, -1.5f);
		buttons.bt_sound = buttons.Btn_Sound.gameObject;
		buttons.bt_pause = Button(ui, "Pause", 9, 4.5f);
		Button(ui, "Reset", 9, 2.5f);
		// Each array holds one car, so index 0, which View2.Selected_car holds unless it is set,
		// is the only valid one.
		buttons.cars_dummy = new[] { dummy };
		buttons.car_lerp_script = new[] { car };
		buttons.car_following_enemy_script = enemy;
		buttons.car_lerp_enemy_script = Trail<Car_Lerp_Enemy>(enemyDummy, enemy.wheels);
		return buttons;
	}

	// Both cars land on the ground, as the engine reports it.
	public static void Land(Car_Collison level)
	{
		// Throws if no active object is tagged surface, so Land must follow Map within the same
		// scene.
		var ground = new Collision(GameObject.FindGameObjectsWithTag("surface")[0]);
		// SendMessage calls OnCollisionEnter on every component of the dummy that has it, passing
		// the ground collision when the method takes a parameter.
		level.cars_dummy[0].SendMessage("OnCollisionEnter", ground);
		level.car_following_enemy_script.gameObject.SendMessage("OnCollisionEnter", ground);
	}

	static GameObject Box(string name, string tag, Vector3 at, Vector3 size)
	{
		var box = new GameObject(name) { tag = tag };
		box.transform.position = at;
		box.AddComponent<Collider>().size = size;
		return box;
	}

	// A place 10 in front of the UI camera, and a level button there.
	static Transform Spot(Camera ui, string name, float x, float y)
	{
		var spot = new GameObject(name).transform;
		// The UI camera's rotation is never set, so it stays the identity and +z is straight ahead
		// of it.
		spot.position = ui.transform.position + new Vector3(x, y, 10);
		return spot;
	}

	static GameObject Button(Camera ui, string name, float x, float y)
	{
		// Spot adds a second object of the same name, kept only for its position; the button is a
		// 1.5 by 1.5 box tagged UI_Button.
		var button = Box(name, "UI_Button", Spot(ui, name, x, y).position, new Vector3(1.5f, 1.5f, 0.1f));
		button.AddComponent<Renderer>();
		return button;
	}

	static Transform[] Transforms(int count) => Enumerable.Range(0, count).Select(i => new GameObject("Wheel").transform).ToArray();

	// The visible car that trails a dummy, with six wheels, two of them copying the dummy's.
	static T Trail<T>(GameObject dummy, Transform[] dummyWheels) where T : MonoBehaviour, new()
	{
		var visible = new GameObject(dummy.name + " model").AddComponent<T>();
		visible.transform.position = dummy.transform.position;
		// dynamic sets the fields by name at run time, so a T without public Car_dummy,
		// Dummy_wheels, Actual_Wheels and shadow members fails only when run.
		dynamic trail = visible;
		trail.Car_dummy = dummy.transform;
		trail.Dummy_wheels = dummyWheels;
		trail.Actual_Wheels = Transforms(6);
		trail.shadow = new GameObject("Shadow").transform;
		return visible;
	}

	// Gives each AudioSource field of the sounds a source of its own.
	static T Sounds<T>(T sounds) where T : Component
	{
		// GetFields sees only the public fields of the static type T: seven for Sound and three
		// for Sound_MainScene, all on the same GameObject.
		foreach (var field in typeof(T).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
			field.SetValue(sounds, sounds.gameObject.AddComponent<AudioSource>());
		return sounds;
	}
}
