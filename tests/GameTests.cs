/*
 * Builds the example's scene for either runner and drives it with the example's command words. It
 * then checks bat positions, the playing clip, the collider centre and saved prefs after bats pass
 * the camera, after jumps and slides, and after death.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Through the scripts as the example's scene joins them, a frame at a time. The engine's state is static,
// so the tests of this one class run one at a time.
public class GameTests
{
	public GameTests ()
	{
		// xUnit builds a new instance for each test, so each test gets its own empty prefs file
		// and no saved values carry over.
		PlayerPrefs.path = Path.GetTempFileName ();
	}

	[Fact]
	public void BatsBehindTheCameraAreMovedBeyondTheLastPlacedBat ()
	{
		// The field is static, so it is fixed here so that earlier tests can't change where bats
		// go.
		Bats.lastPosition = 99;
		Program.Scene (true);
		Program.Play ("cam:21");
		Vector3 first = Program.bats[0].transform.position;
		Assert.InRange (first.x, -0.7f, 1.3f);
		Assert.Equal (-0.5f, first.y);
		Assert.InRange (first.z, 200, 221);
		Program.Play ("cam:61");
		Program.Play ("wait:1");
		Assert.Equal (first, Program.bats[0].transform.position);
		Assert.Equal (261, Program.bats[1].transform.position.z);
		// At z 90 this bat is still ahead of the camera at 61, so it stays put.
		Assert.Equal (90, Program.bats[2].transform.position.z);
	}

	[Theory]
	[InlineData (true, 1.37f, 2.9f, 1.9f)]
	[InlineData (false, 0, 0.9f, 0.6f)]
	public void RunnerJumpsAndSlidesByKeyOrSwipe (bool one, float run, float jump, float slide)
	{
		Program.Scene (one);
		// Each step gives the words to play, the index of the expected clip and the expected
		// centre y. Seven 0.1 s frames outlast the 0.5 s jump and slide clips.
		foreach (var (words, clip, y) in new [] {
			("space", 1, jump), ("wait:7", 0, run), ("up", 1, jump), ("wait:7 down", 2, slide),
			("wait:7 swipe:0,80", 1, jump), ("wait:7 swipe:0,-80", 2, slide),
			("wait:7 swipe:80,10 swipe:0,20", 0, run) }) {
			foreach (string word in words.Split (' '))
				Program.Play (word);
			Assert.True (Program.runner.GetComponent<Animation> ().IsPlaying (Program.clips[clip]), words);
			Assert.Equal (new Vector3 (0, y, 0), Program.runner.GetComponent<BoxCollider> ().center);
		}
		// The finger that swiped gives no second swipe.
		Program.Play ("swipe:0,80");
		Program.Play ("wait:7");
		Program.Touch (TouchPhase.Moved, 0, -100);
		Assert.True (Program.runner.GetComponent<Animation> ().IsPlaying (Program.clips[0]));
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void RunnerSavesScoreAndCoinsOnDeathAndGoesBackToTheMenu (bool one)
	{
		PlayerPrefs.SetInt ("high_score_0", 50);
		PlayerPrefs.SetInt ("high_score_1", 40);
		PlayerPrefs.SetInt ("total_coin", 3);
		Program.Scene (one);
		Program.Play ("score:45");
		Program.Play ("coins:7");
		((dynamic)Program.runner).Die ();
		Program.Play ("space");
		Assert.True (Program.runner.GetComponent<Animation> ().IsPlaying (Program.clips[3]));
		// Twelve 0.1 s frames pass the 1 s death clip.
		Program.Play ("wait:12");
		Assert.Equal ("_menu", Application.loadedLevelName);
		Assert.Equal (45, PlayerPrefs.GetInt ("cur_score"));
		Assert.Equal (7, PlayerPrefs.GetInt ("cur_coin"));
		// The earlier 3 coins plus this run's 7.
		Assert.Equal (10, PlayerPrefs.GetInt ("total_coin"));
		Assert.Equal (new [] { 50, 45, 0 }, new [] { PlayerPrefs.GetInt ("high_score_0"), PlayerPrefs.GetInt ("high_score_1"), PlayerPrefs.GetInt ("high_score_2") });
	}
}
