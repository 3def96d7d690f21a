/*
 * Runs the in-game menu and the prop reset for a driving scene. Start returns to MainScreen if the
 * app began less than a second ago, then gathers the House_Animation2 of every House1-tagged
 * object, loads the button textures and stores the settings buttons' closed positions. Button
 * handlers reset props, toggle pause, sound and the settings panel, or load MainScreen. The static
 * Reset flag stays true for 1.5 s after a reset. The static islevelscreen flag tells HomeManager
 * whether to skip its start-of-game calls. Escape goes to the level screen unless input simulation
 * is running.
 */
using UnityEngine;
using PRIDALIN;

public class Car_Collison : MonoBehaviour {

	public static bool Reset=false;
	public string ClickedButton=string.Empty;
	
	public Sound s;
	
	public Camera ui_cam;
	
	GameObject[] house1;
	House_Animation2[] instances;
	
	Texture2D txt_sound_off,txt_sound_on,txt_pause,txt_play;
	
	public GameObject bt_sound,bt_pause;
	
	bool toogle_pause,toogle_Setting;
	
	public PRIDALINAnimationCurve anim_curve_buttons;
	
	public Transform Btn_Setting,Btn_Home,Btn_Pause,Btn_Sound,Btn_Share;
	Vector3 btn_home_reset,btn_sound_reset,btn_share_reset;
	public Transform targat_home,targat_sound,targat_share;
	public GameObject[] cars_dummy;
	public Car_Lerp[] car_lerp_script;
	public Car_Lerp_Enemy car_lerp_enemy_script;
	public CarFollowing car_following_enemy_script;
	/// <summary>
	/// This is the fill index for instances in Start; it is never reset, so it relies on Start
	/// running once.
	/// </summary>
	int i=0;
	
	public TextMesh AdscreenMessage;
	public static bool islevelscreen = false;


	Texture2D screenShot;
	public GameObject btn_fb_logout;
	public Camera Main_Cam;
	// Use this for initialization
	void Start () {

		if(Time.realtimeSinceStartup < 1)
		{
			Application.LoadLevel("MainScreen");
		}

		house1=GameObject.FindGameObjectsWithTag("House1");
		
		instances=new House_Animation2[house1.Length];
		
		foreach( GameObject c in house1){
			
			instances[i++]=c.GetComponent<House_Animation2>();
		}
		
		
		

		txt_sound_off=(Texture2D)Resources.Load("image/setting/soundof");
		txt_sound_on=(Texture2D)Resources.Load("image/setting/soundon");

		txt_pause=(Texture2D)Resources.Load("image/setting/pause");
		txt_play=(Texture2D)Resources.Load("image/setting/play");
		
		if(StartGame.toogle_sound){
			bt_sound.GetComponent<Renderer>().material.mainTexture=txt_sound_on;
		}else{
			bt_sound.GetComponent<Renderer>().material.mainTexture=txt_sound_off;
		}
		
		
		
		// Home, sound and share button positions with the settings panel closed, restored when it closes.
		btn_home_reset=Btn_Home.localPosition;
		btn_sound_reset=Btn_Sound.localPosition;
		btn_share_reset=Btn_Share.localPosition;
		
	}

	// Update is called once per frame
	void Update () {
		
		if(InputX.GetKeyDown(KeyCode.Escape)&& !InputX.simulationEnabled){
			Load_Level_Screen();

			print(islevelscreen);
			if(!islevelscreen){
				PRIDALIN.Promotion.PRIDALINPromotion.Instance.AtGameStart();
				PRIDALINExitPopupInteraction.HomeViewStarted();  
				print ("CarCollision : LevelScreen");
			}
		}

	}
	
	/// <summary>
	/// Returns true when the summed absolute x, y and z differences are strictly below maxError.
	/// With maxError .03, an offset of (0.01,0.01,0.01) sums to 0.03 and is not similar.
	/// </summary>
	bool isSimilar (Vector3 v1 ,Vector3 v2 ,float maxError){
		Vector3 diff = v1 - v2;
		float absVal = (diff.x < 0.0f ? -diff.x : diff.x)
			+ (diff.y < 0.0f ? -diff.y : diff.y)
				+ (diff.z < 0.0f ? -diff.z : diff.z);
		if (absVal < maxError) {
			return true;
		}
		return false;
	}
	
	
	
	
	
	/// <summary>
	/// Sets Reset for 1.5 s and freezes the selected car's rotation until Reset_Done clears both.
	/// Only props whose House_Animation2 is disabled are touched. If such a prop's dummy drifted
	/// 0.03 or more from its start, its collider is turned off and both the dummy and the prop snap
	/// back to the start. In every case the prop's velocity is zeroed.
	/// </summary>
	void ResetAllProps(){
		s.Play_Button_sound();
		Reset=true;
		Invoke("Reset_Done",1.5f);
		cars_dummy[View2.Selected_car].GetComponent<Rigidbody>().freezeRotation=true;
		foreach(var c in instances){
			
			if(!c.enabled){
				
				if(!isSimilar(c.House1_dummy.localPosition ,c.Starting_Position ,.03f)){
					
					c.House1_dummy.GetComponent<Collider>().enabled=false;
					
					c.House1_dummy.localPosition =c.Starting_Position;
					c.House1_dummy.localEulerAngles=c.Starting_Rotation ;
					c.mytransfrom.localPosition=c.Starting_Position  ;
					c.mytransfrom.localEulerAngles=c.Starting_Rotation;
					c.velocity = Vector3.zero;
					
					
				}else{
					
					
					c.velocity = Vector3.zero;
				}
				
			}
		}
		
		
		
		
	}
	
	
	public void Action_Button_Reset(){
		ResetAllProps();
		ClickedButton = "GoToReset";
		
	}
	
	
	
	public void Action_Button_Home(){
		s.Play_Button_sound();
		Load_MainScene();
		ClickedButton = "GoToHome";
	}
	
	/// <summary>
	/// Load_MainScene and Load_Level_Screen both load MainScreen and stop the player's wheel spin.
	/// They differ only in islevelscreen, which HomeManager checks.
	/// </summary>
	void Load_MainScene() {
		
		Reset=false;
		
		Application.LoadLevel("MainScreen");
		islevelscreen=false;
		moveOnMouseClick.moveSpeed = 0;
	}
	void Load_Level_Screen(){
		Reset=false;
		
		islevelscreen=true;
		Application.LoadLevel("MainScreen");
		moveOnMouseClick.moveSpeed=0;
		Debug.Log ("go to level Screen");
	 
	}

	void GoToHomeFromAdScreen_No(){
			
	}



	void Reset_Done(){
		Reset=false;
		cars_dummy[View2.Selected_car].GetComponent<Rigidbody>().freezeRotation=false;
	}
	
	
	
	
	
	/// <summary>
	/// The first press slides the home, sound and share buttons to their targat positions over 0.25
	/// s. The second press slides them back to the positions saved in Start.
	/// </summary>
	public void Action_Button_Setting(){
		s.Play_Button_sound();
		if(!toogle_Setting){
			
			Animation2D.DoAnimate(Btn_Home ,targat_home.localPosition,Animation2D.AnimationMode.LocalPosition,false
			                      ,0.0f ,anim_curve_buttons,0.25f,new Vector3(1,1,1));
			
			Animation2D.DoAnimate(Btn_Sound ,targat_sound.localPosition,Animation2D.AnimationMode.LocalPosition,false
			                      ,0.0f ,anim_curve_buttons,0.25f,new Vector3(1,1,1));
			
			
			Animation2D.DoAnimate(Btn_Share ,targat_share.localPosition,Animation2D.AnimationMode.LocalPosition,false
			                      ,0.0f ,anim_curve_buttons,0.25f,new Vector3(1,1,1));
			toogle_Setting=true;
		}else{
			
			Animation2D.DoAnimate(Btn_Home ,btn_home_reset,Animation2D.AnimationMode.LocalPosition,false
			                      ,0.0f ,anim_curve_buttons,0.25f,new Vector3(1,1,1));
			
			Animation2D.DoAnimate(Btn_Sound ,btn_sound_reset,Animation2D.AnimationMode.LocalPosition,false
			                      ,0.0f ,anim_curve_buttons,0.25f,new Vector3(1,1,1));
			
			
			Animation2D.DoAnimate(Btn_Share ,btn_share_reset,Animation2D.AnimationMode.LocalPosition,false
			                      ,0.0f ,anim_curve_buttons,0.25f,new Vector3(1,1,1));
			toogle_Setting=false;
		}
	}
	
	
	
	
	/// <summary>
	/// Plays the same close animation, but is skipped when the panel is already closed so the
	/// toggle stays in step.
	/// </summary>
	void Close_Setting_Panel(){
		
		if(toogle_Setting){
			
			Animation2D.DoAnimate(Btn_Home ,btn_home_reset,Animation2D.AnimationMode.LocalPosition,false
			                      ,0.0f ,anim_curve_buttons,0.25f,new Vector3(1,1,1));
			
			Animation2D.DoAnimate(Btn_Sound ,btn_sound_reset,Animation2D.AnimationMode.LocalPosition,false
			                      ,0.0f ,anim_curve_buttons,0.25f,new Vector3(1,1,1));
			
			
			Animation2D.DoAnimate(Btn_Share ,btn_share_reset,Animation2D.AnimationMode.LocalPosition,false
			                      ,0.0f ,anim_curve_buttons,0.25f,new Vector3(1,1,1));
			toogle_Setting=false;
		}
		
		
	}
	
	
	
	
	/// <summary>
	/// Pausing hides the selected car's dummy, disables its Car_Lerp at the same index plus both
	/// enemy scripts, and mutes car sound. With CarFollowing disabled, the static Speed keeps its
	/// last value until resume.
	/// </summary>
	void PauseResumeTheGame(){
		s.Play_Button_sound();
		if(!toogle_pause){
			
			bt_pause.GetComponent<Renderer>().material.mainTexture=txt_play;
			cars_dummy[View2.Selected_car].SetActive(false);
			
			car_lerp_script[View2.Selected_car].enabled=false;
			car_lerp_enemy_script.enabled=false;
			car_following_enemy_script.enabled=false;
			
			s.Mute_car_sound();
			
			toogle_pause=true;
		}else{
			bt_pause.GetComponent<Renderer>().material.mainTexture=txt_pause;
			cars_dummy[View2.Selected_car].SetActive(true);
			car_lerp_script[View2.Selected_car].enabled=true;
			car_lerp_enemy_script.enabled=true;
			car_following_enemy_script.enabled=true;
			
			s.Unmute_car_Sound();
			toogle_pause=false;
		}
		
		
	}
	public void Action_Button_Pause(){
		PauseResumeTheGame();
	}
	public void Action_Button_Sound(){
		s.Play_Button_sound();
		// Volume and the shared toogle_sound flag flip together, and Start reads that flag to pick
		// the button texture.
		if(StartGame.toogle_sound){
			bt_sound.GetComponent<Renderer>().material.mainTexture=txt_sound_off;
			AudioListener.volume = 0;
			StartGame.toogle_sound=false;
		}else{
			bt_sound.GetComponent<Renderer>().material.mainTexture=txt_sound_on;
			AudioListener.volume = 1;
			StartGame.toogle_sound=true;
		}
	}
	
	/// <summary>
	/// Mutes car sound and moves the UI camera to a second fixed position; Action_Button_Back3
	/// moves it back.
	/// </summary>
	void wait_for_second(){
		s.Mute_car_sound();
		
		ui_cam.transform.position = new Vector3 (339.5849f,10.44022f,-201.4057f);
	}
	
	
	void Action_Button_Back3(){
		s.Play_Button_sound();
		
		// Car sound stays muted while paused, since pausing muted it.
		if(!toogle_pause){
			s.Unmute_car_Sound();
		}
		
		ui_cam.transform.position = new Vector3 (320.9485f,10.44022f,-201.4057f);

		
	}
}
