// The bull-mode run, from start-up to game over, through the host's own scenes.
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests {
	[Fact]
	public void StartUpWritesTheDefaultsAndLoadsTheMenu () {
		// Start-up writes the defaults before any wait; reading rateCtr with a default of -1 tells
		// a stored 0 apart from a missing key.
		using var run = new Run();
		Assert.Equal(0, PlayerPrefs.GetInt("starMode"));
		Assert.Equal(1, PlayerPrefs.GetInt("adCtr"));
		Assert.Equal(0, PlayerPrefs.GetInt("rateCtr", -1));
		// The menu loads between 0.4 and 0.6 s after start-up.
		run.Do("wait 0.4");
		Assert.DoesNotContain("scene menu", run.Log);
		run.Do("wait 0.2");
		Assert.EndsWith("scene menu", run.Log.Trim());
	}

	[Fact]
	public void PlayFadesOutThenLoadsTheRun () {
		using var run = new Run();
		// After startGame the fade-out delays the run's scene: it is not loaded after 0.5 s but is
		// loaded after 1.5 s.
		run.Do("wait 1", "press menu startGame", "wait 0.5");
		Assert.DoesNotContain("scene smash", run.Log);
		run.Do("wait 1");
		Assert.Contains("scene smash", run.Log);
	}

	[Fact]
	public void TheTrackIsLaidAheadAndRemovedBehindWithBarriersAndBanners () {
		PlayerPrefs.Open(null);
		using var run = new Run();
		// The saved last and best track positions put the last banner on road_2 and the best
		// banner on road_3.
		PlayerPrefs.SetInt("lastTrackPos", 2);
		PlayerPrefs.SetInt("bestTrackPos", 3);
		run.Play();
		Assert.Equal(Run.Find("road_2").transform, Run.Find("lastBanner(Clone)").transform.parent);
		Assert.Equal(Run.Find("road_3").transform, Run.Find("bestBanner(Clone)").transform.parent);
		Assert.Null(Run.Find("barrier"));
		Assert.NotNull(Run.Find("road_1"));
		// After 20 s a barrier has been laid ahead and road_2 has been removed behind the bull.
		run.Do("wait 20");
		Assert.NotNull(Run.Find("barrier"));
		Assert.Null(Run.Find("road_2"));
		// Only top-level road, left and right pieces are counted, giving 8 to 10 alive at a time.
		int pieces = Engine.SceneObjects.Count(g => g.transform.parent == null && (g.name.StartsWith("road_") || g.name == "left" || g.name == "right"));
		Assert.InRange(pieces, 8, 10);
		// At a distance of 151 ambulances can appear; the loop polls once a second, for up to 60
		// s.
		Run.Player.dist = 151;
		for (int i = 0; i < 60 && Run.Find("ambulance(Clone)") == null; i++) run.Do("wait 1");
		Assert.NotNull(Run.Find("ambulance(Clone)"));
	}

	[Fact]
	public void RunnersFollowTheTrackAndRefillAhead () {
		using var run = new Run();
		run.Play();
		run.Do("wait 12");
		manScript[] runners = Run.All<manScript>();
		// After 12 s there are 3 to 5 runners, with at least one more than 3 ahead, and some
		// runner carries a hat item.
		Assert.InRange(runners.Length, 3, 5);
		Assert.Contains(runners, r => Run.FromBull(r.transform.position).z > 3);
		Assert.Contains(Run.All<Transform>(), t => t.name == "hatItem(Clone)" && t.parent.name.EndsWith("(Clone)"));
		Transform bull = Run.Find("player").transform;
		// The bull's forward z no longer equals 1 at two decimals, so the track has turned.
		Assert.NotEqual(Vector3.forward.z, bull.forward.z, 2);
		// Each runner is on the track: a ray cast from 0.25 above it reaches the proxy layer
		// within 0.5.
		Assert.All(runners, r => Assert.True(Physics.Raycast(r.transform.position + Vector3.up * 0.25f, -Vector3.up, 0.5f, 1 << Host.Scenes.Proxy)));
	}

	[Fact]
	public void SwipesChangeTheBullsLaneAndHoldingSlowsTheRunners () {
		using var run = new Run();
		run.Play();
		// Swiping right from the middle lane (2) moves the bull to lane 1.
		run.Do("swipe right", "wait 0.1");
		Assert.Equal(1, Run.Lane());
		Assert.False(Run.Player.slowMo);
		// A finger held past the long press, then dragged left and lifted, makes no swipe.
		Game.Touching(TouchPhase.Began, new Vector2(512, 384));
		// Forty stationary frames keep the finger down past the long press, then it moves 100 px
		// left before lifting.
		for (int i = 0; i < 40; i++) Game.Touching(TouchPhase.Stationary, new Vector2(512, 384));
		Game.Touching(TouchPhase.Moved, new Vector2(462, 384));
		Game.Touching(TouchPhase.Ended, new Vector2(412, 384));
		// The touch list is cleared so the lifted finger does not carry into later frames.
		Input.touches = new Touch[0];
		run.Do("wait 0.1");
		Assert.Equal(1, Run.Lane());
		Assert.False(Run.Player.slowMo);
		Run.Find("player").transform.position += Vector3.up * 5;
		// Runner movement is measured over 1.5 s, first freely and then while holding.
		float free = RunnersMove(() => run.Do("wait 1.5"));
		float held = RunnersMove(() => run.Do("hold 1.5"));
		// Holding has to cut the runners' total movement by more than 20%, and slow motion ends
		// once the hold is released.
		Assert.True(held < free * 0.8f);
		run.Do("wait 0.1");
		Assert.False(Run.Player.slowMo);
	}

	/// <summary>
	/// The helper snapshots every runner's position, runs the action, and sums each runner's
	/// displacement by index.
	/// </summary>
	static float RunnersMove (System.Action act) {
		manScript[] runners = Run.All<manScript>();
		Vector3[] from = runners.Select(r => r.transform.position).ToArray();
		act();
		return runners.Select((r, i) => Vector3.Distance(r.transform.position, from[i])).Sum();
	}

	[Fact]
	public void HittingARunnerFillsTheMeterAndItsItemGivesTheHat () {
		using var run = new Run();
		run.Play();
		// The runner picked carries a hat item, so removing it gives the hat.
		manScript runner = Run.All<manScript>().First(r => r.man.transform.childCount > 0 && r.man.GetComponentsInChildren(typeof(Transform)).Any(t => t.name == "hatItem(Clone)"));
		int perc = Run.Gui.perc, hits = Run.Player.hitCount;
		// Removing a runner adds 8 to the meter and 1 to the hit count and gives the hat; the
		// runner is destroyed within 2 s.
		runner.man.SendMessage("removeMan");
		Assert.Equal(perc + 8, Run.Gui.perc);
		Assert.Equal(hits + 1, Run.Player.hitCount);
		Assert.True(Run.Player.showHat);
		run.Do("wait 2");
		Assert.True(runner == null);
	}

	[Fact]
	public void TheMeterDrainsFlashesOutsideItsBandAndEndsTheRunAtZero () {
		using var run = new Run();
		run.Play();
		Run.Player.autoPlay = true;
		Run.Find("player").transform.position += Vector3.up * 5;
		run.Do("wait 1");
		int perc = Run.Gui.perc;
		run.Do("wait 1");
		// The meter drains by 2 each second.
		Assert.Equal(perc - 2, Run.Gui.perc);
		// The life bar's x scale is the meter divided by 100, so a meter of 50 gives a scale of
		// 0.5.
		Assert.Equal(Run.Gui.perc / 100f, Run.Find("life").transform.localScale.x, 2);
		Run.Gui.perc = 20;
		run.Do("wait 6");
		Image life = Run.Get<Image>("life");
		int flashes = 0;
		// Over 60 frames the enabled state of the life bar is sampled; at least three changes show
		// that a low meter of 20 makes the bar flash.
		for (int i = 0; i < 60; i++) {
			bool shown = life.enabled;
			Engine.Frame();
			if (shown != life.enabled) flashes++;
		}
		Assert.True(flashes >= 3);
		// A meter of 1 drains to zero within a second and ends the run.
		Run.Gui.perc = 1;
		run.Do("wait 1");
		Assert.Equal("gameOver", Run.Player.gameState);
	}

	[Fact]
	public void TheDistanceShowsInKmAndUnlocksTheBulls () {
		using var run = new Run();
		run.Play();
		Run.Player.dist = 301;
		run.Do("wait 0.5");
		// The distance is shown in km as dist × 0.01, so 301 reads about 3.01 km; at 3 km bull 1
		// is unlocked and announced as new.
		Assert.Equal(Run.Player.dist * 0.01f, float.Parse(Run.Text("distance").Replace(" km", "")), 1);
		Assert.Equal(1, PlayerPrefs.GetInt("bull"));
		Assert.Equal(1, PlayerPrefs.GetInt("newBull"));
		Run.Player.dist = 501;
		run.Do("wait 0.5");
		// At 5 km bull 2 is unlocked and also becomes the current bull.
		Assert.Equal(2, PlayerPrefs.GetInt("bull"));
		Assert.Equal(2, PlayerPrefs.GetInt("currentBull"));
	}

	[Fact]
	public void GameOverShowsTheMessageSavesTheRunAndReturnsToTheMenu () {
		using var run = new Run();
		run.Play();
		Run.Player.dist = 250;
		Run.Gui.perc = 1;
		run.Do("wait 1");
		// A first finished run is a new best, so the best message is shown.
		Assert.Equal("Your best distance!", Run.Text("message"));
		float km = Run.Player.dist * 0.01f;
		run.Do("wait 3");
		// The distance in km (250 → 2.5) is saved within 3 s, while the menu is still not loaded;
		// it loads in the next second.
		Assert.Equal(km, PlayerPrefs.GetFloat("distance"));
		Assert.DoesNotContain("scene menu", run.Log.Split("scene smash")[1]);
		run.Do("wait 1");
		Assert.Contains("scene menu", run.Log.Split("scene smash")[1]);
		// The menu shows the run as both the best and the last, then the best line after the stats
		// cycle.
		Assert.Equal(km, PlayerPrefs.GetFloat("best"));
		Assert.Equal(km, PlayerPrefs.GetFloat("last"));
		Assert.Equal(km.ToString("F2") + " km", Run.Text("distance"));
		Assert.Equal("last " + km.ToString("F2") + " km", Run.Text("stats"));
		run.Do("wait 6");
		Assert.Equal("Best distance: " + km.ToString("F2") + " KM", Run.Text("stats"));

		// A second, shorter run (1 km against a best of 2.5 km) gets the plain game-over message.
		run.Play();
		Run.Player.dist = 100;
		Run.Gui.perc = 1;
		run.Do("wait 1");
		Assert.Equal("GAME OVER", Run.Text("message"));
	}
}
