using UnityEngine;
using Xunit;

public class LevelTests : Play
{
	[Fact]
	public void LevelWaitsFrozenOnItsObjectiveUntilOk()
	{
		ToLevel(1);
		Assert.True(Obj("ObjectivePanel").activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Run("send Canvas OKBtn");
		Assert.False(Obj("ObjectivePanel").activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.EndsWith("sound GameplaySound", Screen.Trim());
		Assert.True(Obj("CampPointTen").activeSelf);
	}

	[Fact]
	public void Level6ShowsItsCameraIntroBeforeTheObjective()
	{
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
		Run("wait 5", "send Canvas OKBtn");
		Assert.False(Obj("CampPointTen").activeSelf);
	}

	[Fact]
	public void LionChargesShowsTheObjectiveOnceHurtsAndDiesAfterFiveHits()
	{
		ToLevel(1);
		var lion = Obj("Lion");
		var player = Obj("Player").GetComponent<Invector.vThirdPersonMotor>();
		Run("send Canvas OKBtn", "move Player 42 0 0", "wait 0.5");
		Assert.True(lion.GetComponent<Animator>().parameters["run"]);
		Assert.True(lion.transform.position.x < 50);
		Run("wait 2");
		Assert.True(lion.GetComponent<Animator>().parameters["attack"]);
		Assert.True(player.currentHealth < 100);
		Assert.True(Obj("ObjectivePanel").activeSelf);
		Run("send Canvas OKBtn", "wait 2");
		Assert.False(Obj("ObjectivePanel").activeSelf);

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
		Run("touch Weapon");
		Assert.True(Obj("WeaponPickBtn").activeSelf);
		Run("leave Weapon");
		Assert.False(Obj("WeaponPickBtn").activeSelf);
		Run("touch Weapon", "send Weapon PickBtn", "wait 0.1");
		Assert.False(Obj("WeaponPickBtn").activeSelf);
		Assert.False(Obj("Weapon").activeSelf);
		Assert.True(Obj("TaskMaterial").activeSelf);
	}

	[Fact]
	public void PickedWeaponShowsNoTaskMaterialInLevel3()
	{
		ToLevel(3);
		Run("touch Weapon", "send Weapon PickBtn", "wait 0.1");
		Assert.Equal(1, GameManager.Instance.haveweapon);
		Assert.False(Obj("TaskMaterial").activeSelf);
	}
}
