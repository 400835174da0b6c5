// The rules the bull (playerScript) rests on, in a run started from the host.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BullTests {
	[Fact]
	public void SwipeChangesLaneWithinOneToThreeAndIsIgnoredUnderAutoPlay () {
		using var run = new Run();
		run.Play();
		// Lane reads the raycast distance to the edge proxy on the bull's right as round((d - 0.3)
		// / 0.4) + 1, so 2 means about 0.7 units, the middle lane.
		Assert.Equal(2, Run.Lane());
		// From lane 2, three left swipes would reach 5 without a limit; the assert shows the lane
		// stops at 3, and three right swipes likewise stop at 1.
		foreach (string way in new[] { "left", "left", "left" }) run.Do("swipe " + way);
		Assert.Equal(3, Run.Lane());
		foreach (string way in new[] { "right", "right", "right" }) run.Do("swipe " + way);
		Assert.Equal(1, Run.Lane());
		// With autoPlay on, a swipe must leave the lane unchanged.
		Run.Player.autoPlay = true;
		run.Do("swipe left");
		Assert.Equal(1, Run.Lane());
	}

	[Fact]
	public void HitWallEndsTheRunOnce () {
		using var run = new Run();
		run.Play();
		GameObject player = Run.Find("player");
		player.SendMessage("hitWall", 1);
		Assert.Equal("gameOver", Run.Player.gameState);
		Assert.Equal("Your best distance!", Run.Text("message"));
		run.Do("wait 0.1");
		// After 0.1 s, game over has switched the camera to view 2.
		Assert.Equal(2, Run.Find("Main Camera").GetComponent<cameraScript>().camView);
		float z = player.transform.position.z;
		// Overwriting the message makes a second game over visible: if the second hitWall were
		// acted on, the text would be set again.
		Run.Get<Text>("message").text = "unchanged";
		player.SendMessage("hitWall", 1);
		run.Do("wait 1");
		Assert.Equal("unchanged", Run.Text("message"));
		// An unchanged z shows the bull no longer moves forward after game over.
		Assert.Equal(z, player.transform.position.z);
	}

	[Fact]
	public void RunnersAndBarriersAheadGetTheirMessages () {
		using var run = new Run();
		run.Play();
		// A barrier 0.3 ahead is passed within 0.2 s, which disables its single collider and
		// counts it once.
		GameObject barrier = Run.Ahead(Run.Setup.barrier, 0.3f);
		run.Do("wait 0.2");
		Assert.False(barrier.GetComponentsInChildren(typeof(BoxCollider)).Cast<BoxCollider>().Single().enabled);
		Assert.Equal(1, Run.Player.barrierCount);
		run.Do("wait 8");
		Assert.True(Run.Player.hitCount > 0);
	}

	[Fact]
	public void ThePieceUnderTheBullReachesUpdateTrackPos () {
		using var run = new Run();
		run.Play();
		run.Do("wait 6");
		Assert.True(Run.Player.trackPos > 0);
		Assert.Equal(Run.Player.trackPos, Run.Player.trackCounter);
		Assert.True(Run.Setup.playerPos > 0);
		// No laid piece keeps the default road(Clone) name.
		Assert.Null(Run.Find("road(Clone)"));
	}
}
