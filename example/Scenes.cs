/*
 * Registers the scenes in build order and builds a scene's objects only when the engine loads it:
 * Splash is index 0, Level1 to Level10 are 1 to 10, MainMenu is 11 and LevelsScene is 12. Each
 * builder makes objects through Obj, adds components, and fills the scripts' public fields with
 * the objects they drive, many of them created inactive. Builders run while Engine.building is
 * set, so no Awake or OnEnable runs until Load has finished building, and setting objects inactive
 * during building prints nothing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Invector.CharacterController;

// The game's scenes in build order, each holding what its scripts find and read.
public static class Scenes
{
	static bool registered;

	public static void Register()
	{
		// A second call would append the whole list again; SceneIndex would still find the first
		// copy of each name.
		if (registered) return;
		registered = true;
		Engine.AddScene("Splash", () => Add<Splash>(Obj("Splash")));
		for (int level = 1; level <= 10; level++)
		{
			// The for variable is one variable shared by all passes, so without this copy every
			// lambda would read its final value, 11, and build a Level11 that does not exist.
			int index = level;
			Engine.AddScene("Level" + level, () => Level(index));
		}
		Engine.AddScene("MainMenu", MainMenuScene);
		Engine.AddScene("LevelsScene", LevelsScene);
	}

	static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		var o = new GameObject(name) { tag = tag };
		o.transform.parent = parent == null ? null : parent.transform;
		// Objects start active, so SetActive(true) returns at once here; only false changes state.
		o.SetActive(active);
		return o;
	}

	static T Add<T>(GameObject o) where T : Component, new() { return o.AddComponent<T>(); }

	static void Common()
	{
		Add<AudioSource>(Obj("ButtonSound"));
		// Tagged so that FindWithTag("Admob") can reach it.
		Add<AdmobAds>(Obj("Admob", tag: "Admob"));
	}

	static void MainMenuScene()
	{
		var o = Obj("MainMenu", tag: "MainMenu");
		var menu = Add<MainMenu>(o);
		menu.buyAds = Obj("buyAds", o, false);
		menu.yesAds = Obj("yesAds", o, false);
		menu.noAds = Obj("noAds", o, false);
		menu.purchasesButton = Obj("purchasesButton", o);
		menu.Soundon = Obj("Soundon", o);
		menu.Soundoff = Obj("Soundoff", o);
		Add<IAPManager>(Obj("IAPManager"));
		Common();
	}

	static void LevelsScene()
	{
		var o = Obj("Levels");
		var script = Add<LevelsSceneScript>(o);
		// Level1 sits at index 0, Level10 at index 9; every button starts non-interactable, with a
		// Lock image as its child.
		script.levels = Enumerable.Range(1, 10).Select(i =>
		{
			var button = Obj("Level" + i, o);
			Add<Button>(button).interactable = false;
			Add<Image>(Obj("Lock", button));
			return button;
		}).ToArray();
		script.Loading = Obj("Loading", o, false);
		Common();
	}

	// A task point: the collider, renderer and map marker that the player's script turns off, and a child.
	static GameObject Point<T>(string name, string tag) where T : Collider, new()
	{
		var o = Obj(name, tag: tag);
		Add<T>(o);
		Add<Renderer>(o);
		Add<MapMarker>(o);
		Obj(name + "Mark", o);
		return o;
	}

	/// <summary>
	/// All ten levels get the same layout; the level number only decides whether CamDummy starts
	/// active.
	/// </summary>
	static void Level(int level)
	{
		var canvas = Obj("Canvas");
		var buttons = Add<GamePlayButtons>(canvas);
		var states = Add<GameStates>(canvas);
		var tasks = Add<TaskCounter>(canvas);
		tasks.TasksToBe = 3;
		buttons.ObjectivePanel = Obj("ObjectivePanel", canvas, false);
		buttons.PausePanel = Obj("PausePanel", canvas, false);
		states.LevelCompPanel = Obj("LevelCompPanel", canvas, false);
		states.LevelFailPanel = Obj("LevelFailPanel", canvas, false);
		tasks.SecondTask = Obj("SecondTask", canvas, false);
		tasks.ThirdTask = Obj("ThirdTask", canvas, false);

		var player = Obj("Player", tag: "Player");
		var script = Add<PlayerScript>(player);
		Add<vThirdPersonController>(player);
		// The walking controller is one instance, held both by the Animator and by OrgController;
		// SwimController is a separate instance.
		Add<Animator>(player).runtimeAnimatorController = script.OrgController = new RuntimeAnimatorController { name = "Walk" };
		script.SwimController = new RuntimeAnimatorController { name = "Swim" };
		Add<Rigidbody>(player);
		Add<CapsuleCollider>(player);
		script.FoodBar = Add<Image>(Obj("FoodBar", canvas));
		script.WaterBar = Add<Image>(Obj("WaterBar", canvas));
		// Both bars start empty; the stub Image clamps fillAmount to the range 0 to 1.
		script.FoodBar.fillAmount = script.WaterBar.fillAmount = 0f;
		script.FoodTextImage = Obj("FoodTextImage", canvas, false);
		script.WaterTextImage = Obj("WaterTextImage", canvas, false);
		script.HealthTextImage = Obj("HealthTextImage", canvas, false);
		script.StaminaTextImage = Obj("StaminaTextImage", canvas, false);
		script.TaskMaterial = Obj("TaskMaterial", canvas, false);

		var orgCam = Obj("OrgCam");
		Add<CameraWaterScript>(orgCam);
		script.OrgCam = orgCam;
		script.DummyCam = Obj("DummyCam", active: false);
		// Active only in levels 6 and 10; level 5, for example, gives false.
		buttons.CamDummy = Obj("CamDummy", active: level == 6 || level == 10);

		var campPanel = Obj("CampPanel", canvas, false);
		var camp = Add<CampScript>(campPanel);
		// One panel object is held by both scripts, and camp.DummyCam is the same object as
		// script.DummyCam.
		script.CampPanel = camp.ThisPanel = campPanel;
		camp.Three = Obj("Three", campPanel, false);
		camp.Two = Obj("Two", campPanel, false);
		camp.One = Obj("One", campPanel, false);
		camp.Success = Obj("Success", campPanel, false);
		camp.OK = Obj("OK", campPanel, false);
		camp.DummyCam = script.DummyCam;
		camp.Logs = Obj("Logs");
		camp.Camp = Obj("Camp", active: false);

		// AudioSource.Play prints "sound " plus the object's name, so these names appear in the
		// output.
		foreach (var name in new[] { "ButtonSound", "GameplaySound", "InventoryPickSound" }) Add<AudioSource>(Obj(name));
		Add<AdmobAds>(Obj("Admob", tag: "Admob"));

		foreach (var name in new[] { "Food", "Water", "Stamina", "Health" })
		{
			// The tag is the name plus "Take", for example WaterTake, so the Water pickup is told
			// apart from the Lake, whose tag is Water.
			Add<SphereCollider>(Obj(name, tag: name + "Take"));
		}
		Point<CapsuleCollider>("Cloth", "Cloth");
		Point<CapsuleCollider>("Material", "CollectMaterial");
		Point<BoxCollider>("TreePoint", "TreePoint");
		Point<SphereCollider>("RockPoint", "RockPoint");
		Point<CapsuleCollider>("CampPoint", "CampPoint");
		// Second object tagged CampPoint; FindWithTag("CampPoint") returns the first active one in
		// creation order, so it gives CampPoint unless that object is hidden.
		buttons.CampPointTen = Point<CapsuleCollider>("CampPointTen", "CampPoint");
		Add<BoxCollider>(Obj("Lake", tag: "Water"));

		var tree = Obj("Tree");
		Add<BoxCollider>(tree);
		Add<Renderer>(tree);
		var treeScript = Add<TreeScript>(tree);
		treeScript.TreeHealth = Obj("TreeHealth", canvas);
		treeScript.TreeCam = Obj("TreeCam", active: false);
		treeScript.Treedown = Obj("Treedown", active: false);
		treeScript.OrgCam = orgCam;

		var rock = Obj("Rock");
		Add<MeshCollider>(rock);
		Add<Renderer>(rock);
		var rockScript = Add<RockScript>(rock);
		rockScript.RockHealth = Obj("RockHealth", canvas);
		rockScript.RockCam = Obj("RockCam", active: false);
		rockScript.RockBreak = Obj("RockBreak", active: false);
		rockScript.OrgCam = orgCam;

		var lion = Obj("Lion");
		// The lion starts 50 units from the origin, well beyond its distance of 10.
		lion.transform.position = new Vector3(50, 0, 0);
		var lionScript = Add<LionControlle>(lion);
		lionScript.distance = 10;
		lionScript.health = 100;
		lionScript.doDamage = 15f;
		lionScript.showObj = true;
		Add<Animator>(lion);
		Add<NavMeshAgent>(lion);
		Add<SphereCollider>(lion);

		var weapon = Obj("Weapon");
		Add<BoxCollider>(weapon);
		Add<PickWeapon>(weapon).WeaponPickBtn = Obj("WeaponPickBtn", canvas, false);

		// Asset keeps the object out of the scene list, so Find cannot see it and it is never
		// woken; it is only held as a template by EnvironmentInstantiate.
		var environment = GameObject.Asset("Environment");
		Add<EnvironmentInstantiate>(Obj("EnvironmentSpawn")).Environment = environment;
	}
}
