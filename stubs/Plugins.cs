// Stand-ins for the game's plug-ins, not the plug-ins themselves: the AdMob and StartApp ad services,
// which show no ads here but report each one they would show, and the EasyButton touch button.
using UnityEngine;

public enum Gravity { BOTTOM = 80 }

public static class AdMob
{
	static Gravity layout, banner;

	public static void SetLayoutPosition(Gravity gravity) { layout = gravity; }
	public static void SetBannerPosition(Gravity gravity) { banner = gravity; }
	public static void startAdMob() { Engine.events.Add("ad AdMob banner, layout " + layout + ", banner " + banner); }
	public static void showInterstitial() { Engine.events.Add("ad AdMob interstitial"); }
}

namespace StartApp
{
	public static class StartAppWrapper
	{
		public static void loadAd() { }

		public static void showAdAndExit()
		{
			Engine.events.Add("ad StartApp, then exit");
			Application.Quit();
		}
	}
}

// Draws its button and, when the button is tapped, tells every listener its name.
public class EasyButton : MonoBehaviour
{
	public delegate void ButtonDownHandler(string buttonName);
	public static event ButtonDownHandler On_ButtonDown;

	public string buttonName;
	public Rect rect;
	public Texture2D normalTexture;

	void OnGUI()
	{
		if (GUI.Button(rect, normalTexture, "label") && On_ButtonDown != null)
			On_ButtonDown(buttonName);
	}
}
