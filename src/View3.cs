/*
 * Runs the map-selection screen: Escape or the back button moves the camera and hands control back
 * to View2. Choosing a map plays a day or night sound, blocks input, then after short delays loads
 * that scene in the background and shows its percentage.
 */
using UnityEngine;
using System.Collections;

public class View3 : MonoBehaviour {
	public Camera cam;
	public View2 v2;
	public Sound_MainScene s;
	public TextMesh tex_Loading;
	public GameObject txt_load;
	private AsyncOperation async=null;
	private int sceneno;
	void Start () {
		
	}

	void OnEnable()
	{
		txt_load.SetActive(false);
	}
	
	void Update () {
	    if(AIS.InputX.GetKeyDown(KeyCode.Escape))
		{
			Action_Button_Back2();
			print("back of view 3" +enabled);
		}
		if(async != null)
		{
			// Loading holds at 0.9 while activation is off, so 0.9 counts as finished; below that,
			// 0.456 shows as 45%.
			if(async.progress >= 0.9f)  {
				tex_Loading.text = "100%";
				async.allowSceneActivation = true;
			}
			else {
				tex_Loading.text = ((int)(async.progress*100)).ToString()+"%";
			}
		}
	}
	public void Action_Button_Back2()
	{
		s.Play_Button_sound();
		cam.transform.position = new Vector3(18.45728f,0f,-10f);
		v2.enabled = true;
		enabled = false;
	}
	public void Action_Button_Map(int index)
	{
		s.Play_Button_sound();
		AIS.InputX.enabled=false;
		if(index == 1)
		{
			s.Play_Day_Sound();
		}
		else {
			s.Play_Night_Sound();
		}
		sceneno = index;
		Invoke("load_selectedmap",1.5f);
	}
	private void load_selectedmap()
	{
		txt_load.SetActive(true);
		StartCoroutine(LoadLevelAsync());
	}
	IEnumerator LoadLevelAsync() {
		yield return new WaitForSeconds(0.4f);
		// The map index is appended to the scene name, so index 2 loads Coca_Cars_Map2.
		async = Application.LoadLevelAsync("Coca_Cars_Map"+sceneno);
		async.allowSceneActivation = false;
		while (!async.isDone && async.progress < 0.9f) {
			yield return 0;
		}
	}
}
