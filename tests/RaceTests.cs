/*
 * Drives the TestTrack level through the static Engine and the Play helpers and checks the car,
 * track, traffic, gun, HUD, pause screen, crash saving and sound setting against exact engine
 * state. Each test first calls Play.Level, which resets the Engine and runs one frame, then feeds
 * input, collisions or player moves between counted frames. Objects are found by name and looked
 * up again after any reload. Results are read back from Engine.objects, Engine.sounds,
 * Engine.drawn, Engine.events and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The race, with the random tiles that Engine.Reset's seed gives: Tile_1 comes first, at z 96.
public class RaceTests
{
	/// <summary>
	/// These look the object up on every access, so after a reload they resolve to the new level's
	/// player, car and gun.
	/// </summary>
	static GameObject Player { get { return GameObject.Find("Player"); } }
	static MyCarMovement Car { get { return Player.GetComponent<MyCarMovement>(); } }
	static Fire Gun { get { return GameObject.Find("Pivot").GetComponent<Fire>(); } }

	static int Count(string name) { return Engine.objects.Count(o => o.name == name); }

	[Fact]
	public void DrivingSpeedBoostSteeringAndTyres()
	{
		Play.Level("TestTrack");
		Assert.Equal(25, Mathf.Round(Car.CarSpeed));
		Play.Frames(600);
		Assert.Equal(50, Car.CarSpeed);
		Engine.Press(KeyCode.Mouse0);
		Play.Frames(400);
		// Holding Mouse0 for 400 frames lifts the speed from 50 to 80, and the nos sound is
		// recorded just once.
		Assert.Equal(80, Car.CarSpeed, 3);
		Assert.True(Car.nos.activeSelf);
		Assert.Equal(1, Engine.sounds.Count(s => s == "Player: nosSound"));
		Engine.Release(KeyCode.Mouse0);
		Play.Frames(1);
		Assert.Equal(50, Car.CarSpeed);
		Assert.False(Car.nos.activeSelf);

		float x = Player.transform.position.x;
		Engine.Press(KeyCode.RightArrow);
		Play.Frames(10);
		// Ten frames of right arrow move the car 3 units right. Ten frames of acceleration at -0.5
		// then move it 5 units left, ending at x - 2.
		Assert.Equal(x + 3, Player.transform.position.x, 3);
		Engine.Release(KeyCode.RightArrow);
		Input.acceleration = new Vector3(-0.5f, 0, 0);
		Play.Frames(10);
		Assert.Equal(x - 2, Player.transform.position.x, 3);
		Assert.NotEqual(Quaternion.identity, Player.GetComponent<TyresRotation>().leftFrontTyre.transform.localRotation);
	}

	[Fact]
	public void TrackGrowsAheadAndGoesBehind()
	{
		Play.Level("TestTrack");
		// The frame after Play.Level's own frame places the first tile and its 9 coins past z 96.
		Play.Frames(1);
		GameObject tile = GameObject.Find("Tile_1(Clone)");
		Assert.Equal(96, tile.transform.position.z);
		Assert.Equal(9, Engine.objects.Count(o => o.name == "coins(Clone)" && o.transform.position.z > 96));
		Player.transform.position = new Vector3(0, 0, 100);
		Play.Frames(2);
		// At z 100 the next straight tile appears at z 192, which is 96 past the first.
		Assert.Contains(Engine.objects, o => o.name == "straightTile(Clone)" && o.transform.position.z == 192);

		// Every EnemyDestroy is switched off before the jump to z 246, so the 60 frames run with
		// none of them active.
		foreach (EnemyDestroy enemy in Engine.objects.Select(o => o.GetComponent<EnemyDestroy>()).Where(e => e != null))
			enemy.enabled = false;
		Player.transform.position = new Vector3(0, 0, 246);
		Play.Frames(60);
		Assert.DoesNotContain(tile, Engine.objects);
		Assert.Equal(2, GameObject.Find("CarHandler").transform.childCount);
	}

	[Fact]
	public void CoinsCountAndPickupsBoostForAWhile()
	{
		Play.Level("TestTrack");
		Play.Frames(1);
		int coins = Count("coins(Clone)");
		Engine.Collide(Player, GameObject.Find("coins(Clone)"));
		Play.Frames(1);
		Assert.Equal(coins - 1, Count("coins(Clone)"));
		Assert.Equal(1, Player.GetComponent<CoinCollection>().coinsCount);
		Assert.True(Play.Drawn("label 1"));

		Engine.Collide(Player, GameObject.Find("pickup1(Clone)"));
		Play.Frames(200);
		Assert.Equal(120, Car.CarSpeed);
		Play.Frames(60);
		Assert.True(Car.CarSpeed < 50);
	}

	[Fact]
	public void TrafficMovesStopsAfterACrashAndGoesBehind()
	{
		Play.Level("TestTrack");
		Play.Frames(2);
		GameObject ahead = GameObject.Find("EnemyCar"), oncoming = GameObject.Find("OncomingCar");
		float aheadZ = ahead.transform.position.z, oncomingZ = oncoming.transform.position.z;
		Play.Frames(10);
		Assert.True(ahead.transform.position.z > aheadZ && oncoming.transform.position.z < oncomingZ);

		// Once the player hits the oncoming car, the car ahead holds its z over the next 10
		// frames.
		Engine.Collide(Player, oncoming);
		aheadZ = ahead.transform.position.z;
		Play.Frames(10);
		Assert.Equal(aheadZ, ahead.transform.position.z);

		// Play.Level resets the Engine, so the EnemyCar must be found again in the new level.
		Play.Level("TestTrack");
		Play.Frames(2);
		ahead = GameObject.Find("EnemyCar");
		// With the player 31 units past the enemy, one frame is enough for that enemy to be
		// removed.
		Player.transform.position = ahead.transform.position + new Vector3(0, 0, 31);
		Play.Frames(1);
		Assert.DoesNotContain(ahead, Engine.objects);
	}

	[Fact]
	public void TenBulletsThenOnlyTheEmptyClick()
	{
		Play.Level("TestTrack");
		Play.Frames(5);
		Play.Tap("normalTexture");
		Assert.Equal(1, Count("bullet(Clone)"));
		Assert.Equal(1, Count("flash(Clone)"));
		// The first tap's sound list holds only the fire sound, and 9 bullet icons are drawn, one
		// for each bullet left.
		Assert.Equal(new[] { "Pivot: fireSound" }, Engine.sounds);
		Assert.Equal(9, Engine.drawn.Count(d => d.Key == "texture bullet_icon"));
		// Nine of these ten taps use up the bullets, 1 + 9 = 10 fire sounds in all. The eleventh
		// tap in the test only plays the empty sound.
		for (int i = 0; i < 10; i++)
			Play.Tap("normalTexture");
		Assert.Equal(0, Gun.totalBullet);
		Assert.Equal("Pivot: emptySound", Engine.sounds.Last());
		Assert.Equal(10, Engine.sounds.Count(s => s == "Pivot: fireSound"));
		Assert.False(Play.Drawn("texture bullet_icon"));
	}

	[Fact]
	public void ABulletHitScoresOnceAndRemovesTheEnemy()
	{
		Play.Level("TestTrack");
		Play.Frames(5);
		Play.Tap("normalTexture");
		GameObject enemy = GameObject.Find("EnemyCar"), bullet = GameObject.Find("bullet(Clone)");
		// The same bullet hits twice, yet the score is 100 and not 200, and there is a single
		// sparkle.
		Engine.Collide(bullet, enemy);
		Engine.Collide(bullet, enemy);
		Play.Frames(1);
		Assert.Equal(100, GameObject.Find("GeneralScripts").GetComponent<GUIScript>().blastScore);
		Assert.Equal(1, Count("hitSparkles(Clone)"));
		Assert.Equal(enemy.transform, GameObject.Find("fire(Clone)").transform.parent);
		Assert.Contains("Player: blastSound", Engine.sounds);
		Assert.True(Play.Drawn("text +100 Pts"));
		// The hit enemy stays in place with fire parented to it, and is gone within 50 frames.
		Play.Frames(50);
		Assert.DoesNotContain(enemy, Engine.objects);
	}

	[Fact]
	public void HudShowsDistanceCoinsScoreAndSpeed()
	{
		Play.Level("TestTrack");
		// The bottom banner request is already an event after the single frame that Play.Level
		// runs.
		Assert.Contains("ad AdMob banner, layout BOTTOM, banner BOTTOM", Engine.events);
		Play.Frames(150);
		Engine.Collide(Player, GameObject.Find("coins(Clone)"));
		Play.Tap("normalTexture");
		Engine.Collide(GameObject.Find("bullet(Clone)"), GameObject.Find("EnemyCar"));
		Play.Frames(1);
		// The drawn key ending in " m" is parsed from its second space-separated word. That
		// distance must lie 0 to 2 units behind the player's z.
		float dist = float.Parse(Engine.drawn.First(d => d.Key.EndsWith(" m")).Key.Split(' ')[1]);
		Assert.InRange(Player.transform.position.z - dist, 0, 2);
		Assert.True(Play.Drawn("label 1"));
		// The score label is dist / 2 + 5 plus the 100 from the bullet hit. For example, dist 150
		// gives 75 + 5 + 100 = 180.
		Assert.True(Play.Drawn("label " + Mathf.Round(dist / 2 + 5 + 100)));
		Assert.True(Play.Drawn("label " + Mathf.Round(Car.CarSpeed) + " km/h"));
	}

	[Fact]
	public void PauseStopsTimeAndItsButtonsResumeRestartAndLeave()
	{
		Play.Level("TestTrack");
		// Escape pauses the game: an interstitial is requested, the FireButton is gone, and z
		// stays put for 10 frames.
		Play.Key(KeyCode.Escape);
		Assert.Contains("ad AdMob interstitial", Engine.events);
		Assert.Null(GameObject.Find("FireButton"));
		float z = Player.transform.position.z;
		Play.Frames(10);
		Assert.Equal(z, Player.transform.position.z);
		Play.Tap("resumeBtn");
		Play.Frames(1);
		Assert.True(Player.transform.position.z > z);
		Assert.NotNull(GameObject.Find("FireButton"));

		Play.Key(KeyCode.Escape);
		Play.Tap("restartBtn");
		// Restart loads TestTrack a second time, so its level event appears twice.
		Assert.Equal(2, Engine.events.Count(e => e == "level TestTrack"));
		Play.Key(KeyCode.Escape);
		Play.Tap("menuBtn");
		Assert.Equal("MainMenu", Play.Current);
	}

	[Fact]
	public void EnemyCrashSavesTheRunAndEndsIt()
	{
		Play.Level("TestTrack");
		Play.Frames(100);
		Engine.Collide(Player, GameObject.Find("coins(Clone)"));
		Engine.Collide(Player, GameObject.Find("EnemyCar"));
		// colStop, the blast and the saved values are checked right after the collision, before
		// any frame runs. Score is round(dist / 2 + 5); for example, distance 80 saves 45.
		Assert.True(Car.colStop);
		Assert.Equal(1, Count("blast1(Clone)"));
		Assert.Contains("Player: collisionSound", Engine.sounds);
		float dist = PlayerPrefs.GetFloat("Distance");
		Assert.Equal(Mathf.Round(Car.currentPosition.z), dist);
		Assert.Equal(Mathf.Round(dist / 2 + 5), PlayerPrefs.GetFloat("Score"));
		Assert.Equal(1, PlayerPrefs.GetFloat("Coins"));
		Play.Frames(1);
		Assert.Equal(0, Car.CarSpeed);
		// 1 + 49 = 50 frames after the crash the GameOver level is current. Its first frame then
		// makes HighScorer equal to Score.
		Play.Frames(49);
		Assert.Equal("GameOver", Play.Current);
		Play.Frames(1);
		Assert.Equal(PlayerPrefs.GetFloat("Score"), PlayerPrefs.GetFloat("HighScorer"));

		// A crash while boosting saves the boosted travel too.
		Play.Level("TestTrack");
		Play.Frames(1);
		Engine.Collide(Player, GameObject.Find("pickup1(Clone)"));
		Play.Frames(100);
		Engine.Collide(Player, GameObject.Find("EnemyCar"));
		// With a boost running, the saved distance still lies within 3 units of the car's z.
		Assert.InRange(Player.transform.position.z - PlayerPrefs.GetFloat("Distance"), 0, 3);
	}

	[Fact]
	public void WallCrashShakesTheCameraAndEndsTheRun()
	{
		Play.Level("TestTrack");
		Play.Frames(10);
		Transform camera = GameObject.Find("Camera").transform;
		Vector3 cameraAt = camera.position, carAt = Player.transform.position;
		Engine.Collide(Player, GameObject.Find("LeftSideWall"));
		// Hitting the left wall pushes the car 1 unit right at once. The camera has moved by the
		// next frame.
		Assert.Equal(carAt.x + 1, Player.transform.position.x, 3);
		Play.Frames(1);
		Assert.NotEqual(cameraAt, camera.position);
		Assert.True(PlayerPrefs.GetFloat("Score") > 0);
		Play.Frames(49);
		Assert.Equal("GameOver", Play.Current);
	}

	[Fact]
	public void SoundOffSilencesTheCar()
	{
		// These are Play.Level's steps with the Sound value set before the level loads and without
		// its frame. The value is 2, which the options screen's first sound tap saves.
		Engine.Reset();
		Levels.Register();
		PlayerPrefs.SetInt("Sound", 2);
		Application.LoadLevel("TestTrack");
		Engine.LoadPending();
		Engine.Press(KeyCode.Mouse0);
		Play.Frames(5);
		Engine.Collide(Player, GameObject.Find("EnemyCar"));
		Assert.False(Player.GetComponent<AudioSource>().enabled);
		// Neither holding the boost nor crashing records any sound.
		Assert.Empty(Engine.sounds);
	}
}
