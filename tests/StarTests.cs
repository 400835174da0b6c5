// Star mode: the featured runners appear, are caught or missed, and the game is won.
using System.Linq;
using UnityEngine;
using Xunit;

public class StarTests {
	/// <summary>
	/// The featured runner has id -1 and still has its man object.
	/// </summary>
	static manScript Featured () => Run.All<manScript>().FirstOrDefault(m => m.id == -1 && m.man != null);

	static void WaitForFeatured (Run run) {
		// The loop polls every 0.1 s for up to 30 s, until a featured runner exists and play has
		// resumed.
		for (int i = 0; i < 300 && (Featured() == null || Run.Player.gameState != "playGame"); i++) run.Do("wait 0.1");
	}

	// Swipes the bull into the featured runner's lane, or out of it, until the cut-scene comes.
	static void Steer (Run run, bool into) {
		// Swipes continue for up to 60 s, until a cut-scene takes the state out of playGame.
		for (int i = 0; i < 600 && Run.Player.gameState == "playGame"; i++) {
			manScript star = Featured();
			if (star != null && star.man != null) {
				Vector3 at = Run.FromBull(star.man.transform.position);
				// Steering happens only while the runner is 0.5 to 8 units ahead; when avoiding
				// it, the bull swipes away from its side while there is a lane to spare, or toward
				// the free side when the runner is dead ahead.
				if (at.z > 0.5f && at.z < 8) {
					// Lane 1 lies nearest the right edge, so a runner to the right (x > 0.2) is
					// reached by swiping right.
					if (into && at.x > 0.2f) run.Do("swipe right");
					else if (into && at.x < -0.2f) run.Do("swipe left");
					else if (!into && at.x > 0.1f && Run.Lane() < 3) run.Do("swipe left");
					else if (!into && at.x < -0.1f && Run.Lane() > 1) run.Do("swipe right");
					else if (!into && Mathf.Abs(at.x) <= 0.1f) run.Do(Run.Lane() == 3 ? "swipe right" : "swipe left");
				}
			}
			run.Do("wait 0.1");
		}
	}

	[Fact]
	public void AFeaturedRunnerAppearsAheadWithItsPointerAndItsNameIsShown () {
		using var run = new Run(star: true);
		run.Play();
		// No runner is featured at the start; the loop waits until the first cut-scene (id 0)
		// begins.
		Assert.Null(Featured());
		for (int i = 0; i < 300 && Run.Player.cutSceneId != 0; i++) run.Do("wait 0.1");
		manScript star = Featured();
		// The featured runner carries a pointer and appears more than 10 units from the bull.
		Assert.Contains(star.man.GetComponentsInChildren(typeof(Transform)), t => t.name == "pointer(Clone)");
		Assert.True(Run.FromBull(star.transform.position).magnitude > 10);
		run.Do("wait 1.6");
		// The candidate's name appears 1.6 s into the cut-scene and is cleared when play resumes,
		// with cutSceneId back at -1.
		Assert.Equal("Candidate 5", Run.Text("pname"));
		WaitForFeatured(run);
		Assert.Equal("", Run.Text("pname"));
		Assert.Equal(-1, Run.Player.cutSceneId);
	}

	[Fact]
	public void ACaughtFeaturedRunnerIsFollowedByTheNextAndTheLastWinsTheGame () {
		using var run = new Run(star: true);
		run.Play();
		WaitForFeatured(run);
		Steer(run, true);
		// Catching the runner starts cut-scene 1 and sets starId to 5, so the next featured runner
		// is Candidate 6.
		Assert.Equal(1, Run.Player.cutSceneId);
		Assert.Equal(5, Run.Setup.starId);
		WaitForFeatured(run);
		Assert.Equal("Candidate 6(Clone)", Featured().man.name);

		// Moving starId to maxStars makes the next catch the last one, which wins the game.
		Run.Setup.starId = Run.Player.maxStars;
		Steer(run, true);
		run.Do("wait 4.5");
		Assert.Equal("gameOver", Run.Player.gameState);
		// The win shows its message and reports both the achievement and a best-time score.
		Assert.Equal("You are the new World Leader!", Run.Text("message"));
		Assert.Contains("achievement YOUR_ACHIEVEMENT_ID_WORLD_LEADER 100", Social.reported);
		Assert.Contains(Social.reported, r => r.StartsWith("score LEADERBOARD_BEST_TIMES_ID "));
		run.Do("wait 4");
		// Four seconds later the message shows the time as m:ss, and four seconds after that the
		// game returns to menu2.
		Assert.Matches(@"^Time \d:\d\d$", Run.Text("message"));
		run.Do("wait 4");
		Assert.EndsWith("scene menu2", run.Log.Trim());
	}

	[Fact]
	public void AMissedFeaturedRunnerSlowsAndTheRunnersFleeBeforeTheMenu () {
		using var run = new Run(star: true);
		run.Play();
		WaitForFeatured(run);
		Steer(run, false);
		// Missing the runner plays the passed sound and marks the runner as behind.
		Assert.Equal("passed", Run.Get<AudioSource>("player").lastOneShot.name);
		Assert.True(Featured().behind);
		// Cut-scene 3 follows, during which three runners fall below y = -4 before menu2 loads.
		for (int i = 0; i < 100 && Run.Player.cutSceneId != 3; i++) run.Do("wait 0.1");
		run.Do("wait 1");
		Assert.Equal(3, Run.All<manHookScript>().Count(m => m.name == "man(Clone)" && m.transform.position.y < -4));
		run.Do("wait 5");
		Assert.EndsWith("scene menu2", run.Log.Trim());
	}

	[Fact]
	public void TheTimerCountsUpInMinutesAndSeconds () {
		using var run = new Run(star: true);
		run.Play();
		// In star mode the distance field holds an m:ss timer: 0:01 to 0:03 just after play
		// starts, then 0:10 to 0:12 after 8 s more.
		Assert.Matches(@"^0:0[1-3]$", Run.Text("distance"));
		run.Do("wait 8");
		Assert.Matches(@"^0:1[0-2]$", Run.Text("distance"));
	}

	[Theory]
	[InlineData("English", 0, "You are the new World Leader!", "WORLD_LEADER")]
	[InlineData("Spanish", 0, "¡Nuevo líder mundial!", "WORLD_LEADER")]
	[InlineData("English", 1, "You are the new president of Spain!", "PRESIDENT")]
	[InlineData("Spanish", 1, "¡Eres el nuevo PRESIDENTE!", "PRESIDENT")]
	public void TheLocationDecidesTheWinAndTheLanguageItsWording (string lang, int loc, string message, string achievement) {
		using var run = new Run(star: true, lang: lang);
		run.Do("wait 4");
		// The location is set after the menu has loaded at 4 s, before the run starts; the rows
		// show that the location picks the achievement and the language picks the wording.
		PlayerPrefs.SetInt("loc", loc);
		run.Play();
		introScript intro = Run.Get<introScript>("intro");
		// The win is started directly, without catching any runners.
		intro.StartCoroutine(intro.showWin(Run.Find("bull")));
		run.Do("wait 2.5");
		Assert.Equal(message, Run.Text("message"));
		Assert.Contains("achievement YOUR_ACHIEVEMENT_ID_" + achievement + " 100", Social.reported);
	}

	[Fact]
	public void NoCutSceneOnceTheRunIsOver () {
		using var run = new Run(star: true);
		run.Play();
		Run.Player.gameState = "gameOver";
		// Once the run is over, showCut(0) neither changes cutSceneId nor leaves game over.
		Run.Player.StartCoroutine(Run.Player.showCut(0));
		Assert.Equal(-1, Run.Player.cutSceneId);
		Assert.Equal("gameOver", Run.Player.gameState);
		// addStar after game over must not throw a NullReferenceException.
		Run.Setup.addStar(0, Run.Find("player").transform);
		run.Do("wait 0.1");
		Assert.DoesNotContain("error NullReferenceException", run.Log);
	}
}
