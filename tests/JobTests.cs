/*
 * Plays each job of the example game end to end, one fact per job, by feeding the inherited Run a
 * script of load, wait, click, key, down/up, hit, land, leave, move and stay steps. Each fact then
 * checks the scene index, shown objects, physics bodies, slider values, PlayerPrefs and the Log
 * text. Online() is called before a run when the SDK must answer. Timers are tested from both
 * sides, with one wait just short of a threshold and the next just past it.
 */
using System.Linq;
using SDK.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job, played through the example's scenes.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void SplashOnlineListsTheMoreAppsShowsTheStartAdAndOpensLevel1()
	{
		Online();
		// 0.3 seconds is enough for the online SDK to fill listMoreApp while scene 0 is still
		// showing. Level 1 opens only after the extra 0.2, so somewhere between 0.3 and 0.5
		// seconds.
		Run("load spl", "wait 0.3");
		Assert.Equal(new[] { "Jungle Runner", "Sky Castle" }, ConstantSdk.listMoreApp.Select(a => a.name));
		// Index 1 is Sky Castle, the second entry in the order the list arrived.
		Assert.Equal("https://example.com/skycastle", ConstantSdk.listMoreApp[1].url);
		Assert.Equal("com.sample.skycastle", ConstantSdk.listMoreApp[1].package_name);
		Assert.Contains("interstitial start_app", Log);
		Assert.Equal(0, Scene);
		Run("wait 0.2");
		Assert.Equal(1, Scene);
	}

	[Fact]
	public void SplashOfflineShowsTheNetworkPopupAfter7SecondsAndItsButtonOpensLevel1()
	{
		// Without Online() the popup comes from the timer. 6.9 seconds is just short of 7, and the
		// next 0.2 crosses it.
		Run("load spl", "wait 6.9");
		Assert.False(Shown("popupNetwork"));
		Run("wait 0.2");
		Assert.True(Shown("popupNetwork"));
		Run("click btnStartGame", "wait 0.1");
		Assert.Equal(1, Scene);
	}

	[Fact]
	public void MenuPlayHidesTheBannerAndLoadsLevelSelectAfterFiveFrozenSeconds()
	{
		Run("load menu");
		Assert.Contains("banner shown at 2", Log);
		// Play sets timeScale to 0, so these waits must count unscaled time. At 4.9 seconds
		// loading still shows. The extra 0.2 passes the five seconds and lands on level select,
		// scene 7, with timeScale back at 1.
		Run("click Play", "wait 4.9");
		Assert.Contains("banner hidden", Log);
		Assert.True(Shown("loading"));
		Assert.Equal(0f, Time.timeScale);
		Run("wait 0.2");
		Assert.Equal(7, Scene);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void MenuEscapeShowsTheExitAdOnceTheSdkFinishedElseTheQuitPopup()
	{
		// This first pass is offline, so the SDK has not finished and Escape falls back to the
		// MoreGameQuit popup.
		Run("load spl", "load menu", "key Escape");
		Assert.True(Shown("MoreGameQuit"));
		Assert.DoesNotContain("exit ad shown", Log);
		Online();
		// Online, 0.1 seconds on the splash lets the SDK finish, so Escape shows the exit ad
		// instead of the popup.
		Run("load spl", "wait 0.1", "load menu", "key Escape");
		Assert.Contains("exit ad shown", Log);
		Assert.False(Shown("MoreGameQuit"));
	}

	[Fact]
	public void MoreGamesStartsTheSdkListsTheGamesAndTogglesThePopup()
	{
		Online();
		Run("load menu", "click MoreGames");
		Assert.NotNull(ConstantSdk.sdkControl);
		Assert.Contains("more games: Jungle Runner https://example.com/junglerunner, Sky Castle https://example.com/skycastle", Log);
		Assert.Contains("banner hidden", Log);
		Assert.Contains("interstitial exit_dialog_more_app", Log);
		Assert.True(Shown("popupMoreGames"));
		// A second click on the same button closes the popup it opened.
		Run("click MoreGames");
		Assert.False(Shown("popupMoreGames"));
	}

	[Fact]
	public void LevelSelectUnlocksUpToSaveScenceTogglesSoundTurnsPagesAndOpensLevels()
	{
		// With saveScence at 3, level 3 shows btnlv3xanh and level 4 shows plain btnlv4, which
		// reloads level select instead of opening the level.
		PlayerPrefs.SetInt("saveScence", 3);
		Run("load lv0");
		Assert.Contains("banner shown at 2", Log);
		Assert.True(Shown("btnlv3xanh"));
		Assert.False(Shown("btnlv3"));
		Assert.True(Shown("btnlv4"));
		Assert.False(Shown("btnlv4xanh"));
		// btnOnS pauses AudioListener and swaps itself for btnOffS.
		Run("click btnOnS");
		Assert.True(AudioListener.pause);
		Assert.True(Shown("btnOffS"));
		// 0.6 seconds lets the page change finish, so Ima456 replaces Ima123.
		Run("click btnNext", "wait 0.6");
		Assert.True(Shown("Ima456"));
		Assert.False(Shown("Ima123"));
		Run("click btnPlay");
		Assert.True(Shown("PopupSL"));
		Run("click btnBack", "click btnlv4", "wait 0.1");
		Assert.False(Shown("PopupSL"));
		Assert.Equal(7, Scene);
		Run("click btnlv3xanh", "wait 0.1");
		Assert.Equal(3, Scene);
	}

	[Fact]
	public void PlayerMovesFlipsJumpsFromTheGroundShootsFiveASecondAndRidesAPlatform()
	{
		// Half a second of D carries the player past x 1.5.
		Run("load lv1", "down D", "wait 0.5");
		Assert.True(At("Player").x > 1.5f);
		// A turns the player left by flipping localScale.x to -1, which is why the later bullets
		// fly at -20.
		Run("up D", "down A", "wait 0.1", "up A");
		Assert.Equal(-1f, Find("Player").transform.localScale.x);
		// Jump is accepted only after land gives ground contact, and it sets velocity y to 11.
		Run("land Player Ground", "down jump", "wait 0.1");
		Assert.Equal(11f, Body("Player").velocity.y);
		// One second of held shoot makes five bullets, one every 0.2 seconds.
		Run("down shoot", "wait 1");
		Assert.Equal(5, Count("bullet(Clone)"));
		Assert.Equal(-20f, Body("bullet(Clone)").velocity.x);
		// Landing parents the player to the platform, so the player rides it: one unit in half a
		// second is a platform speed of 2 units a second.
		Run("up shoot", "move Player 12 3", "land Player platform");
		float x = At("Player").x;
		Run("wait 0.5");
		Assert.Equal(x + 1, At("Player").x, 2);
	}

	[Fact]
	public void HealthDropsFromEnemiesTheirBulletsAndFireKeepsEnergyAndEndsInGameOver()
	{
		// Damage comes from three sources here: enemy contact, an enemy bullet after 0.6 s in
		// range, and fire. The slider counts damage, so it reads 3.
		Run("load lv1", "hit Player enemy", "wait 0.2", "move Player 36 1", "wait 0.6", "hit Player bulletE(Clone)", "wait 0.2", "stay Player fire");
		Assert.Equal(3f, Slider("health"));
		// energyText carries a leading space before the count.
		Run("hit Player Energy1", "wait 0.1");
		Assert.Equal(" 1", Find("energyText").GetComponent<Text>().text);
		Assert.Equal(1, PlayerPrefs.GetInt("saveEnergy"));
		Assert.True(Gone("Energy1"));
		// Two more fire contacts, spaced past the half-second fire interval, take damage from 3 to
		// 5. That ends the game and disables the player's collider.
		Run("wait 0.5", "stay Player fire", "wait 0.6", "stay Player fire");
		Assert.True(Shown("gameOver"));
		Assert.False(Find("Player").GetComponent<CapsuleCollider2D>().enabled);
	}

	[Fact]
	public void WatchingTheVideoRevivesAtTheLastSurfaceWithFullHealthAndThreeSafeSeconds()
	{
		// Leaving Ground at x -15 records it as the last surface, and the revive puts the player
		// near (-18, 10).
		Run("load lv1", "land Player Ground", "move Player -15 1", "leave Player Ground");
		Kill();
		Run("click watch", "wait 0.2");
		Assert.Contains("video rewardedVideo", Log);
		Assert.False(Shown("gameOver"));
		Near("Player", -18, 10);
		Assert.Equal(0f, Slider("health"));
		Assert.Equal(1, PlayerHeal.indead);
		// Both fire contacts, 2.5 s apart, fall inside the three safe seconds, so damage stays at
		// 0.
		Run("stay Player fire", "wait 2.5", "stay Player fire");
		Assert.Equal(0f, Slider("health"));
	}

	[Fact]
	public void EscapePausesTheGoalWinsNextUnlocksTheLevelAndBackReturnsToLevelSelect()
	{
		Run("load lv1", "key Escape");
		Assert.True(Shown("pause"));
		Assert.Equal(0f, Time.timeScale);
		Run("click resume");
		Assert.False(Shown("pause"));
		Run("hit Player goal");
		Assert.True(Shown("victory"));
		Assert.Equal(0f, Time.timeScale);
		// Winning level 1 and pressing next loads scene 2 and raises saveScence to 2. Back from
		// level 2 then shows btnlv2xanh in level select.
		Run("click next", "wait 0.1");
		Assert.Equal(2, Scene);
		Assert.Equal(2, PlayerPrefs.GetInt("saveScence"));
		Run("hit Player goal", "click back", "wait 0.1");
		Assert.Equal(7, Scene);
		Assert.True(Shown("btnlv2xanh"));
	}

	[Fact]
	public void EnemyShootsLosesHealthToShotsAndContactAndDiesWithItsBurst()
	{
		// At x 36 the player is in the enemy's range. The enemy fires leftward at -5 with the
		// bullet turned 180 degrees.
		Run("load lv1", "move Player 36 1", "wait 0.6");
		Assert.Equal(-5f, Body("bulletE(Clone)").velocity.x);
		Assert.Equal(180f, Find("bulletE(Clone)").transform.rotation.eulerAngles.z);
		// The AudioSource is taken before the enemy is removed so its sound can still be checked
		// afterwards.
		var sound = Find("enemy").GetComponent<AudioSource>();
		// One bullet hit and two contact hits, 0.2 s apart, kill the enemy. Its bum burst is gone
		// after 0.6 s.
		Run("down shoot", "wait 0.05", "up shoot", "hit bullet(Clone) enemy", "hit Player enemy", "wait 0.2");
		Assert.True(Gone("bullet(Clone)"));
		Run("hit Player enemy", "wait 0.05");
		Assert.True(Gone("enemy"));
		Assert.True(sound.isPlaying);
		Assert.True(Shown("bum(Clone)"));
		Run("wait 0.6");
		Assert.True(Gone("bum(Clone)"));
	}

	[Fact]
	public void EnemyBulletsBurstOnThePlayerAndTheFallingEnemyDropsAndGoes()
	{
		Run("load lv1", "move Player 36 1", "wait 0.6", "hit bulletE(Clone) Player", "wait 0.02");
		Assert.True(Gone("bulletE(Clone)"));
		Assert.True(Shown("bum(Clone)"));
		// At x 51 enemyDown turns dynamic and falls, and it is removed once moved down to y -11.
		Run("move Player 51 1", "wait 0.05");
		Assert.False(Body("enemyDown").isKinematic);
		Run("move enemyDown 55 -11", "wait 0.05");
		Assert.True(Gone("enemyDown"));
	}

	[Fact]
	public void BossLoopsItsWaypointsShootsWithin15AndItsDeathOpensTheWall()
	{
		// The boss follows waypoints, near (66.5, 6) at 2.5 s and (69, 3) at 5 s, and does not
		// fire while the player is far.
		Run("load lv1", "wait 2.5");
		Near("boss", 66.5f, 6);
		Assert.True(Gone("bulletE(Clone)"));
		Run("wait 2.5");
		Near("boss", 69, 3);
		// At x 56 the player is 13 units from the boss at x 69, within its 15-unit range.
		Run("move Player 56 1", "wait 0.1");
		Assert.True(Body("bulletE(Clone)").velocity.x < 0);
		Run("down shoot", "wait 1", "up shoot");
		// Five bullet hits, 0.02 s apart, take bossHealth to 0.
		for (int i = 0; i < 5; i++)
			Run("hit bullet(Clone) boss", "wait 0.02");
		Assert.Equal(0f, Slider("bossHealth"));
		Assert.True(Gone("boss"));
		Assert.False(Shown("wall"));
		Assert.True(Shown("bossbum(Clone)"));
	}

	[Fact]
	public void PlatformsMoveBetweenWaypointsDropAfterALandingAndTheRopeBlinks()
	{
		// The rope shows at 1 s, hides at 3.1 s and shows again at 4.1 s. By 3.1 s the platform
		// has turned back, with localScale.x at -1, and sits below x 16.
		Run("load lv1", "wait 1");
		Assert.True(Shown("rope"));
		Run("wait 2.1");
		Assert.False(Shown("rope"));
		Assert.Equal(-1f, Find("platform").transform.localScale.x);
		Assert.True(At("platform").x < 16);
		Run("wait 1");
		Assert.True(Shown("rope"));
		// fallingPlatform stays kinematic for 0.9 s after a landing and drops by 1.1 s. Leaving it
		// unparents the player.
		Run("land Player fallingPlatform", "wait 0.9");
		Assert.True(Body("fallingPlatform").isKinematic);
		Run("wait 0.2");
		Assert.False(Body("fallingPlatform").isKinematic);
		Assert.NotNull(Find("Player").transform.parent);
		Run("leave Player fallingPlatform");
		Assert.Null(Find("Player").transform.parent);
	}
}
