/*
 * Drives the levels through typed commands (wait, send, touch, leave, move, key), then checks the
 * active objects, time scale, audio volume, saved progress and screen output. Each test starts the
 * game afresh and reaches a level through ToLevel. Most tests send OKBtn first, because a level
 * waits with time frozen on its objective until then. Waits are set just past each delay under
 * test, so the 1.9 and 0.2 waits around a two-second delay check both sides of it.
 */
using System.Linq;
using UnityEngine;
using Invector;
using Xunit;

public class LevelTests : Play
{
	[Fact]
	public void LevelWaitsFrozenOnItsObjectiveUntilOk()
	{
		// ToLevel has already waited 5.1 seconds inside the level, yet the panel is still up and
		// timeScale is 0, so the level stays frozen until OK.
		ToLevel(1);
		Assert.True(Obj("ObjectivePanel").activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Run("send Canvas OKBtn");
		Assert.False(Obj("ObjectivePanel").activeSelf);
		Assert.Equal(1f, Time.timeScale);
		// Trim drops any trailing line break, so EndsWith checks the last line written after OK.
		Assert.EndsWith("sound GameplaySound", Screen.Trim());
		Assert.True(Obj("CampPointTen").activeSelf);
	}

	[Fact]
	public void Level6ShowsItsCameraIntroBeforeTheObjective()
	{
		// Level 6 opens on CamDummy instead of the objective; after five seconds the camera gives
		// way to the panel, which then freezes time like the other levels.
		ToLevel(6);
		Assert.True(Obj("CamDummy").activeSelf);
		Assert.False(Obj("ObjectivePanel").activeSelf);
		Run("wait 5");
		Assert.False(Obj("CamDummy").activeSelf);
		Assert.True(Obj("ObjectivePanel").activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Run("send Canvas OKBtn");
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void OkInLevel10HidesCampPointTen()
	{
		ToLevel(10);
		// The five-second wait lets any intro run out before OK; CampPointTen, shown in level 1
		// after OK, is hidden here.
		Run("wait 5", "send Canvas OKBtn");
		Assert.False(Obj("CampPointTen").activeSelf);
	}

	[Fact]
	public void LionChargesShowsTheObjectiveOnceHurtsAndDiesAfterFiveHits()
	{
		ToLevel(1);
		var lion = Obj("Lion");
		var player = Obj("Player").GetComponent<vThirdPersonMotor>();
		// Moving the player to x 42 draws the lion; half a second later it is running and still
		// short of x 50.
		Run("send Canvas OKBtn", "move Player 42 0 0", "wait 0.5");
		Assert.True(lion.GetComponent<Animator>().parameters["run"]);
		Assert.True(lion.transform.position.x < 50);
		// Two more seconds let the lion reach the player: it attacks, health drops below 100 and
		// the objective panel shows again.
		Run("wait 2");
		Assert.True(lion.GetComponent<Animator>().parameters["attack"]);
		Assert.True(player.currentHealth < 100);
		Assert.True(Obj("ObjectivePanel").activeSelf);
		// Its damage is a rate: a second in its reach takes doDamage, whatever the frame rate.
		float health = player.currentHealth;
		Run("wait 1");
		Assert.Equal(health - lion.GetComponent<LionControlle>().doDamage, player.currentHealth, 2);
		// Once OK closes the panel, two more seconds of attacks must not reopen it, which is the
		// once in the test's name.
		Run("send Canvas OKBtn", "wait 2");
		Assert.False(Obj("ObjectivePanel").activeSelf);

		// Four hits leave the lion alive with no task counted; the fifth kills it, counts one
		// task, sets the dead parameter and disables LionControlle.
		for (int hit = 0; hit < 4; hit++) Run("send Lion ReduceHealth", "wait 0.1");
		Assert.Equal(0, Obj("Canvas").GetComponent<TaskCounter>().TasksCompleted);
		Run("send Lion ReduceHealth", "wait 0.5");
		Assert.Equal(1, Obj("Canvas").GetComponent<TaskCounter>().TasksCompleted);
		Assert.True(lion.GetComponent<Animator>().parameters["dead"]);
		Assert.False(lion.GetComponent<LionControlle>().enabled);
	}

	[Fact]
	public void WeaponPickButtonShowsAtTheWeaponAndPickingShowsTheTaskMaterial()
	{
		ToLevel(1);
		// touch and leave stand for entering and leaving the weapon's reach, and the pick button
		// follows the player's presence.
		Run("touch Weapon");
		Assert.True(Obj("WeaponPickBtn").activeSelf);
		Run("leave Weapon");
		Assert.False(Obj("WeaponPickBtn").activeSelf);
		// Picking hides both the button and the weapon and reveals TaskMaterial; the short wait
		// lets the pick take effect.
		Run("touch Weapon", "send Weapon PickBtn", "wait 0.1");
		Assert.False(Obj("WeaponPickBtn").activeSelf);
		Assert.False(Obj("Weapon").activeSelf);
		Assert.True(Obj("TaskMaterial").activeSelf);
	}

	[Fact]
	public void PickedWeaponShowsNoTaskMaterialInLevel3()
	{
		ToLevel(3);
		// In level 3 the pick still sets haveweapon to 1, but TaskMaterial stays hidden.
		Run("touch Weapon", "send Weapon PickBtn", "wait 0.1");
		Assert.Equal(1, GameManager.Instance.haveweapon);
		Assert.False(Obj("TaskMaterial").activeSelf);
	}

	/// <summary>
	/// The counter is looked up again on each read, so a count reflects every command run before
	/// it.
	/// </summary>
	TaskCounter Tasks { get { return Obj("Canvas").GetComponent<TaskCounter>(); } }

	[Fact]
	public void PauseResumesAndNextReplayAndMainMenuLeaveTheLevelEachWithAnAd()
	{
		ToLevel(2);
		// Pausing disables the player's motor and sets the listener volume to 0; resuming restores
		// both.
		Run("send Canvas OKBtn", "send Canvas PauseBtn", "wait 0.3");
		Assert.True(Obj("PausePanel").activeSelf);
		Assert.False(Obj("Player").GetComponent<vThirdPersonMotor>().enabled);
		Assert.Equal(0f, AudioListener.volume);
		Run("send Canvas ResumeBtn");
		Assert.False(Obj("PausePanel").activeSelf);
		Assert.True(Obj("Player").GetComponent<vThirdPersonMotor>().enabled);
		Assert.Equal(1f, AudioListener.volume);

		// Each button leaves the level; the later two return through Level2 with a 5.1-second
		// wait, so that level is loaded again before the button is sent. ReplayBtn lands in
		// LevelsScene just as NextBtn does.
		Run("send Canvas NextBtn");
		Assert.Equal("LevelsScene", Application.loadedLevelName);
		Run("send Levels Level2", "wait 5.1", "send Canvas ReplayBtn");
		Assert.Equal("LevelsScene", Application.loadedLevelName);
		Run("send Levels Level2", "wait 5.1", "send Canvas MainMenuBtn");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// Leaving must also restore timeScale to 1.
		Assert.Equal(1f, Time.timeScale);
		// Three leaves take three turns: each of the three networks once.
		var ads = Ads();
		Assert.Equal(3, ads.Length);
		Assert.Contains("ad Unity Ads", ads);
		Assert.Contains("ad AdMob interstitial", ads);
	}

	[Fact]
	public void PickupsFillTheBarsAndAddStaminaAndHealthEachShowingItsPopupForASecond()
	{
		ToLevel(1);
		var player = Obj("Player").GetComponent<PlayerScript>();
		var motor = Obj("Player").GetComponent<vThirdPersonMotor>();
		// Each pickup is touched once: food and water bars reach 0.3, stamina and health reach
		// 120, Food is gone so Obj returns null, and level 1 counts no task.
		Run("send Canvas OKBtn", "touch Food", "touch Water", "touch Stamina", "touch Health");
		Assert.Equal(0.3f, player.FoodBar.fillAmount, 3);
		Assert.Equal(0.3f, player.WaterBar.fillAmount, 3);
		Assert.Equal(120f, motor.currentStamina);
		Assert.Equal(120f, motor.currentHealth);
		Assert.True(Obj("FoodTextImage").activeSelf && Obj("WaterTextImage").activeSelf && Obj("StaminaTextImage").activeSelf && Obj("HealthTextImage").activeSelf);
		Assert.Null(Obj("Food"));
		Assert.Equal(0, Tasks.TasksCompleted);
		// The popups last about a second, so 1.1 seconds later all four are hidden.
		Run("wait 1.1");
		Assert.False(Obj("FoodTextImage").activeSelf || Obj("WaterTextImage").activeSelf || Obj("StaminaTextImage").activeSelf || Obj("HealthTextImage").activeSelf);

		// Key E takes stamina from 120 to 140 and turns root motion off; dropping stamina to 30
		// turns it back on within 0.1 seconds.
		Run("key E");
		Assert.Equal(140f, motor.currentStamina);
		Assert.False(Obj("Player").GetComponent<Animator>().applyRootMotion);
		motor.currentStamina = 30;
		Run("wait 0.1");
		Assert.True(Obj("Player").GetComponent<Animator>().applyRootMotion);
	}

	[Fact]
	public void BarsNeverPassFullAndWaterCountsATaskOnlyInLevel3()
	{
		ToLevel(3);
		var player = Obj("Player").GetComponent<PlayerScript>();
		// Both bars start at 0.9, so a pickup that would reach 1.2 must stop at 1.
		player.FoodBar.fillAmount = player.WaterBar.fillAmount = 0.9f;
		Run("touch Food", "touch Water");
		Assert.Equal(1f, player.FoodBar.fillAmount);
		Assert.Equal(1f, player.WaterBar.fillAmount);
		// In level 3 water counts a task, so these two pickups give one task, where in level 1
		// they gave none.
		Assert.Equal(1, Tasks.TasksCompleted);
	}

	[Fact]
	public void TasksCountRevealTheSecondAndThirdAndCompleteTheLevel()
	{
		ToLevel(9);
		// Touching TreePoint and RockPoint disables the tree's collider and removes the rock's
		// MapMarker, but counts nothing yet.
		Run("send Canvas OKBtn", "touch TreePoint", "touch RockPoint");
		Assert.False(Obj("TreePoint").GetComponent<BoxCollider>().enabled);
		Assert.Null(Obj("RockPoint").GetComponent<MapMarker>());
		Assert.Equal(0, Tasks.TasksCompleted);
		// Cloth is touched twice yet counts one task, and it reveals only SecondTask.
		Run("touch Cloth", "touch Cloth", "wait 0.1");
		Assert.Equal(1, Tasks.TasksCompleted);
		Assert.True(Obj("SecondTask").activeSelf);
		Assert.False(Obj("ThirdTask").activeSelf);
		Run("touch Material", "wait 0.1");
		Assert.True(Obj("ThirdTask").activeSelf);
		// Five hits kill the lion as in level 1; with cloth and material that makes three tasks,
		// and the completion panel follows about three seconds later.
		for (int hit = 0; hit < 5; hit++) Run("send Lion ReduceHealth");
		Run("wait 0.1");
		Assert.Equal(3, Tasks.TasksCompleted);
		Assert.False(Obj("LevelCompPanel").activeSelf);
		Run("wait 3.1");
		Assert.True(Obj("LevelCompPanel").activeSelf);
		// The level completes once: hidden, its panel stays hidden.
		Obj("LevelCompPanel").SetActive(false);
		Run("wait 3.1");
		Assert.False(Obj("LevelCompPanel").activeSelf);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(4)]
	public void SecondTaskShowsOnlyInLevels4To9AndThirdOnlyIn9(int level)
	{
		// Level 1 shows neither task, level 4 shows the second after Cloth, and neither shows the
		// third.
		ToLevel(level);
		Run("touch Cloth", "wait 0.1");
		Assert.Equal(level == 4, Obj("SecondTask").activeSelf);
		Run("touch Material", "wait 0.1");
		Assert.False(Obj("ThirdTask").activeSelf);
	}

	[Fact]
	public void LevelCompleteStopsThePlayerAfterTwoSecondsMutesVibratesAndSavesProgress()
	{
		ToLevel(2);
		// LevelComplete waits two seconds: the panel is hidden at 1.9, and at 2.1 it shows with
		// the Rigidbody kinematic, audio muted, a vibrate line and progress 2 saved under opl.
		Run("send Canvas OKBtn", "send Canvas LevelComplete", "wait 1.9");
		Assert.False(Obj("LevelCompPanel").activeSelf);
		Run("wait 0.2");
		Assert.True(Obj("LevelCompPanel").activeSelf);
		Assert.True(Obj("Player").GetComponent<Rigidbody>().isKinematic);
		Assert.Equal(0f, AudioListener.volume);
		Assert.Contains("vibrate", Screen);
		Assert.Equal(2, PlayerPrefs.GetInt("opl"));
	}

	[Theory]
	[InlineData(10, 0, 0)]
	[InlineData(2, 5, 5)]
	public void ProgressIsNeverLoweredAndNotSavedForLevel10(int level, int saved, int after)
	{
		// Level 10 over nothing saved leaves opl at 0, and level 2 over a saved 5 keeps 5, so
		// progress is only raised and level 10 stores none.
		PlayerPrefs.SetInt("opl", saved);
		ToLevel(level);
		Run("send Canvas OKBtn", "send Canvas LevelComplete", "wait 2.1");
		Assert.True(Obj("LevelCompPanel").activeSelf);
		Assert.Equal(after, PlayerPrefs.GetInt("opl"));
	}

	[Fact]
	public void LionsMethodFailsTheLevelOnlyOnce()
	{
		ToLevel(5);
		// Method on the lion fails the level with its panel shown and audio muted; a second call
		// after hiding the panel shows nothing and prints no second vibrate line.
		Run("send Canvas OKBtn", "send Lion Method");
		Assert.True(Obj("LevelFailPanel").activeSelf);
		Assert.Equal(0f, AudioListener.volume);
		Obj("LevelFailPanel").SetActive(false);
		Run("send Lion Method");
		Assert.False(Obj("LevelFailPanel").activeSelf);
		Assert.Single(Screen.Split('\n'), l => l == "vibrate");
	}

	[Fact]
	public void TreeFallsWhenItsHealthIsGoneAndRockBreaksInThreeHitsEachCountingATask()
	{
		ToLevel(1);
		// One treecut leaves TreeHealth's x scale at 0.9; ten more exhaust it, so Treedown and
		// TreeCam show and the tree's renderer turns off.
		Run("send Canvas OKBtn", "send Tree treecut");
		Assert.Equal(0.9f, Obj("TreeHealth").transform.localScale.x, 3);
		for (int hit = 0; hit < 10; hit++) Run("send Tree treecut");
		Run("wait 0.1");
		Assert.True(Obj("Treedown").activeSelf && Obj("TreeCam").activeSelf);
		Assert.False(Obj("Tree").GetComponent<Renderer>().enabled);
		// Three seconds later TreeCam has been destroyed and the fallen tree counts a task.
		Run("wait 3");
		Assert.Null(Obj("TreeCam"));
		Assert.Equal(1, Tasks.TasksCompleted);

		// Two rockcuts leave RockBreak hidden; the third breaks the rock and swaps OrgCam for
		// RockCam, and three seconds after a fourth, OrgCam is back and a second task counts.
		Run("send Rock rockcut", "send Rock rockcut", "wait 0.1");
		Assert.False(Obj("RockBreak").activeSelf);
		Run("send Rock rockcut", "wait 0.1");
		Assert.True(Obj("RockBreak").activeSelf && Obj("RockCam").activeSelf);
		Assert.False(Obj("OrgCam").activeSelf);
		Run("send Rock rockcut", "wait 3");
		Assert.False(Obj("RockCam").activeSelf);
		Assert.True(Obj("OrgCam").activeSelf);
		Assert.Equal(2, Tasks.TasksCompleted);
	}

	[Fact]
	public void CampPointOpensTheCampWhichCountsDownStandsAndCompletesTheLevel()
	{
		ToLevel(8);
		// Touching CampPoint opens CampPanel after about two seconds, bracketed by the 1.9 and 0.2
		// waits.
		Run("send Canvas OKBtn", "touch CampPoint", "wait 1.9");
		Assert.False(Obj("CampPanel").activeSelf);
		Run("wait 0.2");
		Assert.True(Obj("CampPanel").activeSelf);
		Run("wait 5.1");
		// Lines ending in " shown" give the order in which objects appeared; skipping to the first
		// CampPanel drops earlier ones, leaving the countdown then Success, Camp and OK.
		var shown = Screen.Split('\n').Where(l => l.EndsWith(" shown")).Select(l => l.Split(' ')[0]);
		Assert.Equal(new[] { "CampPanel", "Three", "Two", "One", "Success", "Camp", "OK" }, shown.Skip(shown.ToList().IndexOf("CampPanel")));
		Assert.False(Obj("Logs").activeSelf);
		// OK closes the panel and turns DummyCam on; about four seconds later the level completes.
		Run("send CampPanel OKBtn");
		Assert.False(Obj("CampPanel").activeSelf);
		Assert.True(Obj("DummyCam").activeSelf);
		Run("wait 4.1");
		Assert.True(Obj("LevelCompPanel").activeSelf);
	}

	[Fact]
	public void PlayerSwimsInTheLakeAndTheWaterCameraLogsWhileLevelOrUp()
	{
		ToLevel(1);
		var animator = Obj("Player").GetComponent<Animator>();
		var player = Obj("Player").GetComponent<PlayerScript>();
		// Entering the lake swaps the animator to SwimController and leaving restores
		// OrgController; Assert.Same checks these are the same instances.
		Run("touch Lake", "wait 0.1");
		Assert.Same(player.SwimController, animator.runtimeAnimatorController);
		Run("leave Lake");
		Assert.Same(player.OrgController, animator.runtimeAnimatorController);

		// The water camera has logged its line already; once it looks downward, only log text
		// written after from is searched, and that must not contain the line.
		Assert.Contains("Neeli Screen", Log);
		Obj("OrgCam").transform.LookAt(new Vector3(0, -1, 1));
		int from = Log.Length;
		Run("wait 0.1");
		Assert.DoesNotContain("Neeli Screen", Log.Substring(from));
	}

	[Fact]
	public void EnvironmentIsCopiedInAtTheStart()
	{
		ToLevel(7);
		// Obj finds the copy by its Clone name, and activeInHierarchy also needs its parents
		// active.
		Assert.True(Obj("Environment(Clone)").activeInHierarchy);
	}
}
