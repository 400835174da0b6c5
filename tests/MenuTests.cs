// Start-up, the menus and the outside services, through the host's scenes.
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests {
	[Theory]
	[InlineData("English", 0, "scene menu2")]
	[InlineData("Spanish", 1, "scene polSplash")]
	public void StarModeStartUpWritesTheModeAndTheLocationFromTheLanguage (string lang, int loc, string scene) {
		// In star mode the language decides the start-up route: English saves loc 0 and goes
		// straight to menu2, while Spanish saves loc 1 and shows a splash scene first.
		using var run = new Run(star: true, lang: lang);
		run.Do("wait 0.6");
		Assert.Equal(1, PlayerPrefs.GetInt("starMode"));
		Assert.Equal(loc, PlayerPrefs.GetInt("loc"));
		// Each scene load leaves a "scene" line in the captured log, so the last line is the scene
		// loaded most recently.
		Assert.EndsWith(scene, run.Log.Trim());
		run.Do("wait 3");
		// Three seconds later the splash has handed over to menu2.
		Assert.EndsWith("scene menu2", run.Log.Trim());
	}

	[Fact]
	public void ALaterStartKeepsTheSavedRun () {
		// One temporary file serves as the prefs store for two runs in turn.
		string file = Path.GetTempFileName();
		// The first run is disposed at the end of this block; the second run can only read the
		// values if they were saved to the file.
		using (var first = new Run(prefs: file)) {
			PlayerPrefs.SetFloat("best", 2.5f);
			PlayerPrefs.SetInt("bull", 1);
		}
		using var run = new Run(prefs: file);
		Assert.Equal(2.5f, PlayerPrefs.GetFloat("best"));
		Assert.Equal(1, PlayerPrefs.GetInt("bull"));
		File.Delete(file);
	}

	[Fact]
	public void TheMenuShowsTheLastRunThenTheBestAndHintsInSpanish () {
		using var run = new Run(lang: "Spanish");
		// The best distance is set before the menu loads at 0.6 s, so the menu shows it.
		PlayerPrefs.SetFloat("best", 3);
		run.Do("wait 0.6");
		// No run has been played, so the distance and the last run both read 0.00 km.
		Assert.Equal("0.00 km", Run.Text("distance"));
		Assert.Equal("last 0.00 km", Run.Text("stats"));
		// The stats line cycles every 3 s: last run, then a lane hint, then the best distance, all
		// in the chosen language.
		run.Do("wait 3");
		Assert.Equal("Desliza a izquierda o derecha para cambiar de carril", Run.Text("stats"));
		run.Do("wait 3");
		Assert.Equal("Mejor distancia: 3.00 KM", Run.Text("stats"));
		// The help image uses the sprite that matches the language.
		Assert.Equal("help_es", Run.Get<Image>("instructions").sprite.name);
	}

	[Fact]
	public void HelpOpensOnItsButtonAndAClickClosesIt () {
		using var run = new Run();
		run.Do("wait 0.6");
		Image help = Run.Get<Image>("instructions");
		// The help stays hidden until its button is pressed, and any click closes it again.
		Assert.False(help.enabled);
		run.Do("press menu showHelp");
		Assert.True(help.enabled);
		run.Do("click");
		Assert.False(help.enabled);
	}

	[Fact]
	public void ALockedBullShowsItsLockAndTheChoiceFallsBack () {
		using var run = new Run();
		// With bull set to 1, bulls 0 and 1 are unlocked and bull 2 is locked.
		PlayerPrefs.SetInt("bull", 1);
		run.Do("wait 0.6");
		Image bull = Run.Get<Image>("bullSelect");
		// Each press steps through the bulls 0 → 1 → 2 → 0; a locked choice shows its lock sprite,
		// but currentBull keeps the last unlocked choice (1) until bull 0 comes round again.
		run.Do("press menu bullSelectUpdate");
		Assert.Equal("bull_1", bull.sprite.name);
		Assert.Equal(1, PlayerPrefs.GetInt("currentBull"));
		run.Do("press menu bullSelectUpdate");
		Assert.Equal("bull_2_locked", bull.sprite.name);
		Assert.Equal(1, PlayerPrefs.GetInt("currentBull"));
		run.Do("press menu bullSelectUpdate");
		Assert.Equal("bull_0", bull.sprite.name);
		Assert.Equal(0, PlayerPrefs.GetInt("currentBull"));
	}

	[Fact]
	public void ANewBullIsAnnouncedOnTheMenuAndDressesTheBull () {
		using var run = new Run();
		PlayerPrefs.SetInt("bull", 1);
		PlayerPrefs.SetInt("currentBull", 1);
		// The newBull flag makes the menu show the current bull locked at first, then reveal it
		// about 1.6 s later with the unlock sound, clearing the flag.
		PlayerPrefs.SetInt("newBull", 1);
		run.Do("wait 0.6");
		Assert.Equal("bull_1_locked", Run.Get<Image>("bullSelect").sprite.name);
		run.Do("wait 1.6");
		Assert.Equal("bull_1", Run.Get<Image>("bullSelect").sprite.name);
		Assert.Equal("unlock", Run.Get<AudioSource>("menu").lastOneShot.name);
		Assert.Equal(0, PlayerPrefs.GetInt("newBull"));
		run.Play();
		// The texture chosen on the menu is carried into the run on the bull's renderer.
		Assert.Equal("bull_1", Run.Find("bull").GetComponent<Renderer>().material.mainTexture.name);
	}

	[Fact]
	public void TheLocationButtonSwapsAndSavesTheLocation () {
		using var run = new Run(star: true);
		// In English star mode loc starts at 0; each press toggles it and swaps the button and
		// logo sprites.
		run.Do("wait 0.6", "press menu locButtonPress");
		Assert.Equal(1, PlayerPrefs.GetInt("loc"));
		Assert.Equal("loc_spain", Run.Get<Image>("locButton").sprite.name);
		Assert.Equal("logo_spain", Run.Get<Image>("logoBack").sprite.name);
		run.Do("press menu locButtonPress");
		Assert.Equal(0, PlayerPrefs.GetInt("loc"));
	}

	[Fact]
	public void TheServiceButtonsReachTheirServices () {
		using var run = new Run(star: true);
		// The ad buttons are pressed on the start-up screen, before the menu loads at 0.6 s.
		run.Do("press startUp showWinAd", "press startUp showMetroAd", "wait 0.6");
		// In star mode the menu holds no object with this name; the bull-mode test below finds it.
		Assert.Null(Run.Find("GooglePlay Smash"));
		run.Do("press menu showAch", "press menu showHS", "press menu rate", "press menu playStore");
		// Each service call writes its own line to the log, and no call may log an error.
		Assert.DoesNotContain("error", run.Log);
		foreach (string line in new[] { "ad winAds started", "ad metroAds started", "show achievements", "show leaderboard", "rate prompt",
			"url https://play.google.com/store/apps/details?id=" })
			Assert.Contains(line, run.Log);
		run.Play();
		// The in-run Gui has its own ad button, which shows the ad that was started on the
		// start-up screen.
		run.Do("press Gui showWinAd");
		Assert.Contains("ad winAds shown", run.Log);
	}

	[Theory]
	[InlineData(false, "English", "tweet", "url https://twitter.com/intent/tweet?text=", "Be%20the%20star%20of%20the%20famous%20San%20Fermin%20%27Running%20with%20the%20Bulls%27%20festival%20in%20Spain.%20Be%20the%20Bull%21&url=https%3A%2F%2Fitunes.apple.com%2Fus%2Fapp%2F", "%2FidYOUR_APP_ID")]
	[InlineData(true, "Spanish", "fbPost", "url https://www.facebook.com/sharer/sharer.php?u=", "?u=https%3A%2F%2Fitunes.apple.com%2Fes%2Fapp%2F", "%2FidYOUR_POLITICAL_APP_ID")]
	[InlineData(true, "English", "email", "url mailto:?subject=", "&body=https%3A%2F%2Fitunes.apple.com%2Fes%2Fapp%2F", "%2FidYOUR_POLITICAL_APP_ID")]
	public void ShareOpensTheModesTextAndLink (bool star, string lang, string button, string prefix, string textAndLink, string appId) {
		using var run = new Run(star: star, lang: lang);
		// After the menu has loaded, the share button's opened URL is the last log line.
		run.Do("wait 4", "press menu " + button);
		// The data rows show that the mode chooses the store region and app id: in star mode the
		// English email row still gets the same region and id as the Spanish row.
		string url = run.Log.Trim().Split('\n').Last();
		Assert.StartsWith(prefix, url);
		Assert.Contains(textAndLink, url);
		Assert.EndsWith(appId, url);
	}

	[Fact]
	public void AFinishedRunPostsItsScoreAndShowsNewAchievementsCountedOnce () {
		using var run = new Run();
		run.Play();
		// Ten hits, given 0.1 s, unlock the smash achievement for this run.
		Run.Player.hitCount = 10;
		run.Do("wait 0.1");
		// Sending the same achievement again leaves runAch at 1, so a repeated unlock is not
		// counted twice.
		Run.Find("GooglePlay Smash").SendMessage("unlockAch", smash.GPGSids.achievement_smash_10);
		Assert.Equal(1, PlayerPrefs.GetInt("runAch"));
		Run.Player.dist = 123.4f;
		// A meter at 1 drains to zero within a second and ends the run, which posts the distance
		// rounded to an integer (123.4 → 123).
		Run.Gui.perc = 1;
		run.Do("wait 1");
		Assert.Contains("score LEADERBOARD_BEST_DISTANCES_ID " + Mathf.RoundToInt(Run.Player.dist), Social.reported);
		// Because this run unlocked an achievement, the achievements view opens 2.5 s after game
		// over.
		run.Do("wait 2.5");
		Assert.EndsWith("show achievements", run.Log.Trim());
	}

	[Fact]
	public void TheSiteLockHelpersGiveTheDomain () {
		GameObject go = new GameObject("lock", typeof(siteLock), typeof(siteLockScript));
		siteLock a = go.GetComponent<siteLock>();
		siteLockScript b = go.GetComponent<siteLockScript>();
		// siteLock.getDomain keeps only the last two labels of the host, while getDocDomain keeps
		// the whole host.
		Assert.Equal("example.com", a.getDomain("https://games.example.com/play/index.html"));
		Assert.Equal("games.example.com", a.getDocDomain("https://games.example.com/play"));
		// siteLockScript.getDomain drops only a leading www, so other subdomains stay.
		Assert.Equal("example.com", b.getDomain("http://www.example.com/game"));
		Assert.Equal("games.example.com", b.getDomain("http://games.example.com/game"));
		// getDocDomain reads Application.absoluteURL, which is empty here and gives an empty
		// result.
		Assert.Equal("", b.getDocDomain());
		Application.absoluteURL = "https://www.example.com/play";
		Assert.Equal("www.example.com", b.getDocDomain());
		// The URL is static state shared with later tests, so it is reset.
		Application.absoluteURL = "";
	}
}
