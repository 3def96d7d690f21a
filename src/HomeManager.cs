/*
 * Schedules a local notification, then reloads scene 0 if no promotion instance exists. Otherwise
 * it wires the more button and runs the start-of-game hooks, unless Car_Collison.islevelscreen
 * says the level screen was requested.
 */
using UnityEngine;
using PRIDALIN.Promotion;
using PRIDALIN;
using com.adinapoli.AndroidNotifications;

public class HomeManager : MonoBehaviour {

	public GameObject moreBtn;
	
	// Use this for initialization
	void Start () 
	{
		PRIDALINAndroidNotification.Instance.ScheduleLocalNotification(PRIDALIN.PRIDALINLocalizationExtended.TranslateIfAvailable("Kids Car"),PRIDALIN.PRIDALINLocalizationExtended.TranslateIfAvailable ("Play free Kids Car Games,Check out all our Cool Cars") );
		
		if (!PRIDALINPromotion.Instance) 
		{
			Application.LoadLevel(0);
			return;
		}
		MoreButtonManager.instance.SetMoreButton(moreBtn.GetComponent<Renderer>());
		if(!Car_Collison.islevelscreen){
			PRIDALIN.Promotion.PRIDALINPromotion.Instance.AtGameStart();
			PRIDALINExitPopupInteraction.HomeViewStarted();
		}
	}
}
