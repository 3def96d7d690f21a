/*
 * Plays a 10-second input demo: it hides the settings panel and side buttons, then simulates a
 * held mouse at height 0.8 whose x follows XChange. Stop_Simulate releases the mouse, restores the
 * UI, zeros moveOnMouseClick.moveSpeed and disables this component.
 */
using UnityEngine;
using System.Collections;

public class Help : MonoBehaviour {

	bool issimulate;
	public Texture2D handTexture;
	public AnimationCurve XChange;
	float timeStarted;
	
	public GameObject Setting_panel ;
	public GameObject Right_sideButton;
	
	IEnumerator Start()
	{
			Setting_panel.SetActive(false);
			
			Right_sideButton.SetActive(false);
			PRIDALIN.InputX.simulationEnabled = true;
			PRIDALIN.InputX.Instance.Init();
			PRIDALIN.InputX.SetMousePointerTexture2D(handTexture);
			
			Invoke("Stop_Simulate",10);
			
			yield return new WaitForSeconds(0.5f);
			timeStarted = Time.time;
			yield return new WaitForSeconds(0.5f);
			issimulate =true;
			
	}
	
	void Stop_Simulate(){
		
		PRIDALIN.InputX.SimulateGetMouseButtonUp(0,PRIDALIN.InputXExtended.FromScreenNormalized(new Vector2(0.5f,0.80f)));
		
		PRIDALIN.InputX.simulationEnabled  =false;
		issimulate = false;
		PRIDALIN.InputX.enabled = true;
		moveOnMouseClick.moveSpeed=0;
		Setting_panel.SetActive(true);
			Right_sideButton.SetActive(true);
			
		enabled =false;
	}
	
	
	
	// Update is called once per frame
	void Update () {
		
		if(issimulate){
						// timeStarted is set 0.5 s after Start and Stop_Simulate fires at 10 s, so
						// the curve is sampled from about 0.03 up to about 0.63.
						PRIDALIN.InputX.SimulateGetMouseButton(0, PRIDALIN.InputXExtended.FromScreenNormalized(new Vector2(0.5f + 1 * XChange.Evaluate((Time.time-timeStarted) / 15),0.80f)));
		}
		
	}
}
