// Stand-ins for the maker's ad and cross-promotion services and the phone's notification service,
// which record what they are asked and show nothing, and a replacement for the maker's localization.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace PRIDALIN.Promotion
{
	public class PRIDALINPromotion : MonoBehaviour
	{
		public static PRIDALINPromotion Instance;
		public int gameStarts;

		void Awake() => Instance = this;
		public void AtGameStart() => gameStarts++;
	}

	public class MoreButtonManager
	{
		public static MoreButtonManager instance = new MoreButtonManager();
		public Renderer moreButton;

		public void SetMoreButton(Renderer button) => moreButton = button;
	}
}

namespace PRIDALIN
{
	public static class PRIDALINExitPopupInteraction
	{
		public static int homeViewsStarted;

		public static void HomeViewStarted() => homeViewsStarted++;
	}

	// The game's texts by language, then by the text itself.
	public static class PRIDALINLocalizationExtended
	{
		public static string language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
		public static Dictionary<string, Dictionary<string, string>> translations = new Dictionary<string, Dictionary<string, string>>();

		public static string TranslateIfAvailable(string text) =>
			translations.TryGetValue(language, out var texts) && texts.TryGetValue(text, out var translated) ? translated : text;
	}
}

namespace com.adinapoli.AndroidNotifications
{
	public class PRIDALINAndroidNotification
	{
		public static PRIDALINAndroidNotification Instance = new PRIDALINAndroidNotification();
		public string title, text;

		public void ScheduleLocalNotification(string title, string text) { this.title = title; this.text = text; }
	}
}
