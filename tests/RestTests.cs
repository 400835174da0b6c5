// The rest of the run: smash mode, ambulances and barriers, pause and quit, music and hints.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RestTests {
	[Fact]
	public void AFullMeterStartsSmashModeWhichEndsAtHalf () {
		using var run = new Run();
		run.Play();
		// One addPerc from 92 is enough to fill the meter and start smash mode.
		Run.Gui.perc = 92;
		Run.Gui.addPerc();
		Assert.Equal("smashMode", Run.Player.gameState);
		// Smash mode opens in slow motion at time scale 0.2, with camera view 3 and the smash
		// image shown.
		Assert.Equal(0.2f, Time.timeScale);
		Assert.Equal(3, Run.Get<cameraScript>("Main Camera").camView);
		Assert.True(Run.Get<Image>("smash").enabled);
		// After 2.6 s normal speed returns, with red ambient light, camera view 0 and the smash
		// music looping.
		run.Do("wait 2.6");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(Color.red, RenderSettings.ambientLight);
		Assert.Equal(0, Run.Get<cameraScript>("Main Camera").camView);
		AudioSource sound = Run.Get<AudioSource>("Gui");
		Assert.True(sound.isPlaying && sound.loop && sound.clip.name == "smash_music");
		int perc = Run.Gui.perc;
		// While smash mode lasts, addPerc leaves the meter unchanged.
		Run.Gui.addPerc();
		Assert.Equal(perc, Run.Gui.perc);
		// Smash mode still lasts after 8 s; frames then run one by one until it ends, leaving the
		// meter at exactly 50.
		run.Do("wait 8");
		Assert.Equal("smashMode", Run.Player.gameState);
		while (Run.Player.gameState == "smashMode") Engine.Frame();
		Assert.Equal(50, Run.Gui.perc);
	}

	[Fact]
	public void AnAmbulanceKnocksBarriersAndStopsBeforeABullWithoutItsHat () {
		using var run = new Run();
		run.Play();
		// The barrier lies between the bull and the ambulance, so the ambulance reaches it first.
		GameObject barrier = Run.Ahead(Run.Setup.barrier, 3.5f);
		GameObject ambulance = Run.Ahead(Run.Setup.ambulance, 5);
		run.Do("wait 0.5");
		// The collider is disabled but barrierCount stays 0, because the ambulance knocked the
		// barrier, not the bull.
		Assert.False(barrier.GetComponentsInChildren(typeof(BoxCollider)).Cast<BoxCollider>().Single().enabled);
		Assert.Equal(0, Run.Player.barrierCount);
		run.Do("wait 0.5");
		Vector3 stopped = ambulance.transform.position;
		run.Do("wait 1");
		// Over the next second the ambulance moves about one unit, compared to one decimal place,
		// and it is never counted as smashed.
		Assert.Equal(1f, Vector3.Distance(stopped, ambulance.transform.position), 1);
		Assert.Equal(0, Run.Player.ambuCount);
	}

	[Fact]
	public void UnderItsHatTheBullSmashesAnAmbulance () {
		using var run = new Run();
		run.Play();
		// Wearing the hat, the bull smashes an ambulance 4 ahead within 0.5 s; this uses up the
		// hat and adds 15 or 16 to the meter.
		Run.Player.doHat();
		int perc = Run.Gui.perc;
		GameObject ambu = Run.Ahead(Run.Setup.ambulance, 4).transform.GetChild(0).gameObject;
		run.Do("wait 0.5");
		Assert.Equal(1, Run.Player.ambuCount);
		Assert.False(Run.Player.showHat);
		Assert.InRange(Run.Gui.perc, perc + 15, perc + 16);
		run.Do("wait 1.5");
		// A destroyed Unity object compares equal to null, so this shows the ambulance was
		// removed.
		Assert.True(ambu == null);
	}

	[Fact]
	public void PauseStopsTimeAndAPressResumesIt () {
		using var run = new Run();
		run.Play();
		// The show command logs the texts on screen, including the PAUSED message.
		run.Do("press Gui pauseGamePress", "wait 0.2", "show");
		Assert.Contains("text message: PAUSED", run.Log);
		Assert.Equal("play", Run.Get<Image>("pause").sprite.name);
		float dist = Run.Player.dist;
		run.Do("wait 5");
		// Time is stopped while paused, so the distance stays fixed over 5 s.
		Assert.Equal(dist, Run.Player.dist);
		run.Do("press Gui pauseGamePress", "wait 0.5");
		Assert.True(Run.Player.dist > dist);
		Assert.False(Run.Get<Text>("message").enabled);
		// Going to the background pauses the game again and sets the time scale to 0.
		run.Do("background", "wait 0.2");
		Assert.Equal(0f, Time.timeScale);
		// Quit is accepted from the pause and loads the menu.
		run.Do("press Gui quitGame", "wait 0.1");
		Assert.EndsWith("scene menu", run.Log.Trim());
	}

	[Fact]
	public void QuitIsRefusedOnceTheRunIsOver () {
		using var run = new Run();
		run.Play();
		Run.Find("player").SendMessage("hitWall", 1);
		run.Do("press Gui quitGame", "wait 0.1");
		// Splitting at the run's scene load checks only the log written after the run started, so
		// the quit was refused.
		Assert.DoesNotContain("scene menu", run.Log.Split("scene smash")[1]);
	}

	[Fact]
	public void TheMusicPlaysAndPlayTrackSwitchesIt () {
		using var run = new Run();
		run.Play();
		AudioSource music = Run.Get<AudioSource>("music");
		Assert.True(music.isPlaying && music.clip.name == "run_music");
		// Track 1 switches the same music source to the smash music.
		Run.Find("music").SendMessage("playTrack", 1);
		Assert.True(music.isPlaying && music.clip.name == "smash_music");
	}

	[Fact]
	public void TheHintsShowInTurnAtTheStart () {
		using var run = new Run();
		run.Do("wait 1", "press menu startGame");
		while (!run.Log.Contains("scene smash")) Engine.Frame();
		// The polling loop above starts the timing from the moment the run's scene loads.
		Image info = Run.Get<Image>("info");
		// Cumulative checks at 1.9, 2.1, 4.4, 4.6, 5.4, 5.6, 7.9 and 8.1 s show the info image two
		// times for about 2.3 s each, ending on the hold hint.
		bool[] shown = new[] { 1.9f, 0.2f, 2.3f, 0.2f, 0.8f, 0.2f, 2.3f, 0.2f }.Select(s => { run.Do("wait " + s); return info.enabled; }).ToArray();
		Assert.Equal(new[] { false, true, true, false, false, true, true, false }, shown);
		Assert.Equal("info_hold", info.sprite.name);
	}
}
