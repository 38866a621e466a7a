using System.Linq;
using UnityEngine;

// Plays the levels as host/ builds them.
static class Play
{
	public static void Level(string name)
	{
		Engine.Reset();
		Levels.Register();
		Application.LoadLevel(name);
		Engine.LoadPending();
		Engine.Frame();
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			Engine.Frame();
	}

	// The tap's frame, then one more, so that the screen drawn is the one it led to.
	public static void Tap(float x, float y)
	{
		Engine.Tap(x * Screen.width, y * Screen.height);
		Frames(2);
	}

	public static void Tap(string button)
	{
		Rect r = Engine.drawn.First(d => d.Key == "button " + button).Value;
		Tap((r.x + r.width / 2) / Screen.width, (r.y + r.height / 2) / Screen.height);
	}

	public static void Key(KeyCode key)
	{
		Engine.Press(key);
		Engine.Release(key);
		Frames(2);
	}

	public static string Current { get { return Engine.events.FindLast(e => e.StartsWith("level ")).Substring(6); } }

	public static bool Drawn(string what) { return Engine.drawn.Any(d => d.Key == what); }
}
