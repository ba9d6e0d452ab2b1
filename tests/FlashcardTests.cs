/*
 * Checks the flashcard scripts end to end through the console. xUnit makes a fresh instance for
 * each test, and its constructor points console output, Debug.Log included, at log before building
 * both scenes with Program.Start. Run then feeds command lines to Program.Command and returns
 * their output. Target, Voice and Shown read component state straight from Program.targets, and
 * the asserts check that state together with printed lines such as animator triggers and clip
 * plays.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;

// Each test starts the program as the example does and feeds it the example's command lines.
public class FlashcardTests
{
	StringWriter log = new StringWriter();

	public FlashcardTests()
	{
		// The redirect comes before Start so the loader's first-frame messages land in log for the
		// loader test.
		Console.SetOut(log);
		Program.Start();
	}

	// What the program printed while it ran these lines.
	string Run(params string[] lines)
	{
		// Clearing first drops the constructor's output and any earlier batch.
		log.GetStringBuilder().Clear();
		foreach (string line in lines)
			Program.Command(line);
		return log.ToString();
	}

	static Transform Target(string name) => Program.targets[name].transform;

	/// <summary>
	/// For the bear, this is also the AudioSource that Program wired into AnimalTouchCtr.aud.
	/// </summary>
	static AudioSource Voice(string name) => Program.targets[name].GetComponent<DefaultTrackableEventHandler>().aud;

	// True when the target's renderers and colliders are all on and an Environment copy is under
	// it, false when all are off and none is, null when mixed.
	static bool? Shown(string name)
	{
		Transform target = Target(name);
		// Distinct folds the flags into a set: enabled renderers, one disabled collider and a
		// present Environment copy give {true, false}, so the length is 2 and the result is null.
		bool[] on = target.GetComponentsInChildren<Renderer>(true).Select(r => r.enabled)
			.Concat(target.GetComponentsInChildren<Collider>(true).Select(c => c.enabled))
			.Append(target.GetComponentsInChildren<Transform>(true).Any(t => t.name == "Environment(Clone)"))
			.Distinct().ToArray();
		return on.Length == 1 ? on[0] : null;
	}

	[Fact]
	public void LoaderSkipsObbLoadingAndMovesOnToLoadingScene()
	{
		// Log has not been cleared since the constructor, so it still holds what Start printed.
		Assert.Contains("[ObbLoader] Skipping OBB Loading.", log.ToString());
		Assert.Contains("[ObbLoader] Continue onto loadingScene", log.ToString());
		Assert.Equal("loadingScene", Engine.scene);
	}

	[Fact]
	public void FoundTargetShowsAndSaysItsWordLostTargetHidesAndStops()
	{
		// Two found statuses in a row; the Single check below shows they leave one Environment
		// copy, not two.
		string found = Run("track bear DETECTED", "track bear TRACKED");
		Assert.True(Shown("bear"));
		Assert.Single(Target("bear").GetComponentsInChildren<Transform>(true), t => t.name == "Environment(Clone)");
		Assert.True(Voice("bear").isPlaying);
		Assert.Contains("bear voice plays bear1", found);
		Assert.Contains("Trackable bear found", found);

		string lost = Run("track bear NO_POSE");
		Assert.False(Shown("bear"));
		Assert.False(Voice("bear").isPlaying);
		Assert.Contains("bear voice stops", lost);
		Assert.Contains("Trackable bear lost", lost);
	}

	[Fact]
	public void DetectedAndExtendedTrackedShowLimitedHidesAndALostModelTakesNoTap()
	{
		// Each pass hides the bear again, so the next status is shown from the hidden state.
		foreach (string status in new[] { "DETECTED", "EXTENDED_TRACKED" })
		{
			Run("track bear " + status);
			Assert.True(Shown("bear"));
			Run("track bear LIMITED");
			Assert.False(Shown("bear"));
		}
		// At x 1, y 1 sits BEAR_Face_Fox, but its collider was disabled by LIMITED, so Raycast
		// skips it.
		string tap = Run("tap 1 1", "wait 2.1");
		Assert.DoesNotContain("trigger", tap);
		Assert.DoesNotContain("plays", tap);
	}

	[Fact]
	public void ChameleonPartsSetTheirTriggerAndCycleThroughTheirSentences()
	{
		// The wait lets the voice started by tracking end, so each tap below finds it idle.
		Run("track chameleon TRACKED", "wait 1.1");
		foreach (string clip in new[] { "mouth1", "mouth2", "mouth3", "mouth1" })
		{
			// The lagoon colliders sit on row y 3 at x 1 to 5: Mouth, Eye, Belly, Tail, Foot.
			string tap = Run("tap 1 3", "wait 1.1");
			Assert.Contains("lagoon animator: trigger 8", tap);
			Assert.Contains("chameleon voice plays " + clip, tap);
		}
		foreach (string clip in new[] { "eyes1", "eyes2", "eyes1" })
		{
			string tap = Run("tap 2 3", "wait 1.1");
			Assert.Contains("lagoon animator: trigger 5", tap);
			Assert.Contains("chameleon voice plays " + clip, tap);
		}
		// Belly, tail and foot share trigger 18 and have one clip each.
		foreach (var (x, clip) in new[] { ("3", "belly1"), ("4", "tail1"), ("5", "feet1") })
		{
			string tap = Run("tap " + x + " 3", "wait 1.1");
			Assert.Contains("lagoon animator: trigger 18", tap);
			Assert.Contains("chameleon voice plays " + clip, tap);
		}
	}

	[Fact]
	public void ChameleonTapWhilePlayingOnlyChangesTheClipAndEmptyScreenChangesNothing()
	{
		Run("track chameleon TRACKED");
		// Tapped while the found voice plays, the tap swaps the clip to mouth1 without playing it.
		Assert.DoesNotContain("plays", Run("tap 1 3"));
		Assert.Equal("mouth1", Voice("chameleon").clip.name);

		// 9, 9 is more than 0.5 from every collider, which sit at x 1 to 5 on rows 1 and 3, so
		// nothing is hit and the clip stays mouth1.
		string empty = Run("wait 1.1", "tap 9 9");
		Assert.DoesNotContain("trigger", empty);
		Assert.DoesNotContain("plays", empty);
		Assert.Equal("mouth1", Voice("chameleon").clip.name);
	}

	[Fact]
	public void BearFaceTapSetsBodyAndSaysTheWordThenBodyClearsAfterTwoSeconds()
	{
		// The target's first child is the model that Program gave the Animator.
		Animator ani = Target("bear").GetChild(0).GetComponent<Animator>();
		Run("track bear TRACKED", "wait 1.1");
		// This tap lands on BEAR_Face_Cat at x 3, y 1.
		string tap = Run("tap 3 1");
		Assert.True(ani.GetBool("Body"));
		Assert.Contains("bear voice plays bear1", tap);

		// Checking for "Invoke" shows that Engine found the delayed method, since a missing one
		// prints a line with that word.
		string later = Run("wait 2.1");
		Assert.False(ani.GetBool("Body"));
		Assert.DoesNotContain("Invoke", later);
	}

	[Fact]
	public void BearIgnoresOtherCollidersAndEmptyScreen()
	{
		Animator ani = Target("bear").GetChild(0).GetComponent<Animator>();
		// 1, 3 hits the chameleon's Mouth collider, which belongs to another target, and 9, 9 hits
		// nothing.
		Run("track bear TRACKED", "wait 1.1", "tap 1 3", "tap 9 9");
		Assert.False(ani.GetBool("Body"));
		Assert.False(Voice("bear").isPlaying);
	}
}
