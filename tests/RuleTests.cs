/*
 * Checks the edge cases behind the jobs, each once: page clamps, hit and fire intervals, a refused
 * jump, the fall line, the enemy range and the branches chosen by a rewarded video result and by
 * PlayerHeal.indead. Facts set PlayerPrefs, indead or Advertisement.result directly before a run
 * to reach a branch.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on, each once.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void SaveScenceStartsAt1AndIsPulledBackFrom7To6()
	{
		Run("load lv1");
		Assert.Equal(1, PlayerPrefs.GetInt("saveScence"));
		// A stored 7 is pulled back to 6 within one 0.02-second wait.
		PlayerPrefs.SetInt("saveScence", 7);
		Run("wait 0.02");
		Assert.Equal(6, PlayerPrefs.GetInt("saveScence"));
	}

	[Fact]
	public void QuickPageTapsAreClampedAt2And0()
	{
		// Three quick Next taps stop at page 2, so one Previous gives page 1, Ima456. From there
		// two Previous taps stop at 0, and one Next brings back Ima456.
		Run("load lv0", "click btnNext", "click btnNext", "click btnNext", "wait 0.6", "click btnPrevie", "wait 0.6");
		Assert.True(Shown("Ima456"));
		Run("click btnPrevie", "click btnPrevie", "wait 0.6", "click btnNext", "wait 0.6");
		Assert.True(Shown("Ima456"));
	}

	[Fact]
	public void LevelSelectEscapeClosesThePopupElseQuits()
	{
		Run("load lv0", "click btnPlay");
		// Escape held over several frames closes only the popup. The next Escape, with no popup
		// open, quits and logs it.
		Engine.Hold(KeyCode.Escape);
		Run("wait 0.1");
		Engine.Release(KeyCode.Escape);
		Assert.False(Shown("PopupSL"));
		Assert.False(Engine.quit);
		Run("key Escape");
		Assert.True(Engine.quit);
		Assert.Contains("quit", Log);
	}

	[Fact]
	public void HitsCountOnceEveryTenthOfASecondAndFireOnceEveryHalfSecond()
	{
		// An enemy hit 0.05 s after another is ignored. Then an enemy hit 0.1 s later counts, as
		// does a fire contact. The next fire contact 0.4 s later is ignored, making 3. A fire
		// contact 0.55 s after the first counted one makes 4.
		Run("load lv1", "hit Player enemy", "wait 0.05", "hit Player enemy");
		Assert.Equal(1f, Slider("health"));
		Run("wait 0.1", "hit Player enemy", "wait 0.2", "stay Player fire", "wait 0.4", "stay Player fire");
		Assert.Equal(3f, Slider("health"));
		Run("wait 0.15", "stay Player fire");
		Assert.Equal(4f, Slider("health"));
	}

	[Fact]
	public void TurningLeftJustAfterAShotFiresNoSecondBullet()
	{
		// Turning left right after a shot adds no bullet, and the only bullet keeps +20.
		Run("load lv1", "down shoot", "wait 0.02", "up shoot", "down A", "wait 0.3");
		Assert.Equal(1, Count("bullet(Clone)"));
		Assert.Equal(20f, Body("bullet(Clone)").velocity.x);
	}

	[Fact]
	public void JumpIsRefusedOffTheGround()
	{
		Run("load lv1", "down jump", "wait 0.1");
		Assert.Equal(0f, Body("Player").velocity.y);
	}

	[Fact]
	public void FallingBelowMinus25EndsTheGame()
	{
		// y -24.9 keeps playing, while -25 ends the game and freezes time.
		Run("load lv1", "move Player 0 -24.9", "wait 0.05");
		Assert.False(Shown("gameOver"));
		Run("move Player 0 -25", "wait 0.05");
		Assert.True(Shown("gameOver"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Theory]
	[InlineData(ShowResult.Skipped)]
	[InlineData(ShowResult.Failed)]
	public void AVideoNotWatchedToTheEndReloadsTheLevel(ShowResult result)
	{
		// Both results reload lv1, which logs a second scene entry and leaves indead at 2.
		Advertisement.result = result;
		Run("load lv1");
		Kill();
		Run("click watch", "wait 0.1");
		Assert.Equal(2, Regex.Matches(Log, "scene lv1").Count);
		Assert.False(Shown("gameOver"));
		Assert.Equal(2, PlayerHeal.indead);
	}

	[Fact]
	public void DeathOrAFallAtIndead0ShowsTheGameOverInterstitial()
	{
		// At indead 0, both a death and a fall to -25 log the game_over interstitial. The death
		// sets indead to 2.
		PlayerHeal.indead = 0;
		Run("load lv1");
		Kill();
		Assert.Contains("interstitial game_over", Log);
		Assert.Equal(2, PlayerHeal.indead);
		Assert.True(Shown("gameOver"));
		PlayerHeal.indead = 0;
		Run("load lv1", "move Player 0 -25", "wait 0.05");
		Assert.Equal(2, Regex.Matches(Log, "interstitial game_over").Count);
		Assert.True(Shown("gameOver"));
	}

	[Fact]
	public void ReplayCountsIndeadFrom2To1ThenBackTo2()
	{
		// Replay after a first death drops indead to 1. The second death shows gameOver2, and
		// replay restores 2.
		Run("load lv1");
		Kill();
		Run("click replay", "wait 0.1");
		Assert.Equal(1, PlayerHeal.indead);
		Kill();
		Assert.True(Shown("gameOver2"));
		Run("click replay", "wait 0.1");
		Assert.Equal(2, PlayerHeal.indead);
	}

	[Fact]
	public void AnEnemyShootsOnlyWithin10Units()
	{
		// At x 35 the enemy fires once. At 34.9 it fires no more bullets in 2 s.
		Run("load lv1", "move Player 35 1", "wait 0.6");
		Assert.Equal(1, Count("bulletE(Clone)"));
		Run("move Player 34.9 1", "wait 2");
		Assert.Equal(1, Count("bulletE(Clone)"));
	}
}
