// The scene table: one builder for each scene name the game loads. A builder creates the game's
// own components that the scene holds and sets their inspector fields: a generic pass gives every
// unset public or [SerializeField] engine-object field a new object named after the field (arrays
// six entries), then the builder sets by hand only what the code needs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static readonly string[] Names =
	{
		"boot", "NewMenu", "Loading", "ThemeSelection", "LevelSelection", "Store",
		"SS_Level1", "SS_Level2", "SS_Level3", "SS_Level4", "MultiPlayer"
	};

	/// <summary>
	/// Returns false, creating nothing, for any name outside the switch. SS_Level1 to SS_Level4 all
	/// get the same Fight layout, and Loading is a single filled LevelProgress object.
	/// </summary>
	public static bool Build(string name)
	{
		switch (name)
		{
			case "boot": Boot(); return true;
			case "NewMenu": Menu(); return true;
			case "Loading": Add<LevelProgress>(Obj("Loading")); return true;
			case "ThemeSelection": ThemeSelection(); return true;
			case "LevelSelection": LevelSelection(); return true;
			case "Store": Camera(); Add<ButtonActions>(Obj("Canvas", null, typeof(RectTransform))); return true;
			case "SS_Level1": case "SS_Level2": case "SS_Level3": case "SS_Level4": Fight(); return true;
			case "MultiPlayer": MultiPlayer(); return true;
		}
		return false;
	}

	// ------------------------------------------------------------ helpers

	static GameObject Obj(string name, GameObject parent = null, params Type[] types)
	{
		var go = new GameObject(name, types);
		// Passing false to SetParent keeps the child's local position, rotation and scale as they
		// are, instead of adjusting them to keep its world placement.
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}

	static T Add<T>(GameObject go) where T : Component
	{
		T c = go.AddComponent<T>();
		// Fill runs at once, so a field the caller sets afterwards replaces the generated object.
		// Builders that must set fields first use AddComponent, set the fields, and then call Fill
		// themselves; Fill skips any field that is not null.
		Fill(c);
		return c;
	}

	static GameObject Prefab(string name, params Type[] components)
	{
		GameObject go = Obj(name);
		// Each listed component is added and filled in order. The object then goes to
		// Engine.MakeAsset, and its return value is what callers keep.
		foreach (Type t in components) Fill(go.AddComponent(t));
		return Engine.MakeAsset(go);
	}

	/// <summary>The generic pass over one component's inspector fields.</summary>
	static void Fill(Component c)
	{
		// Walks from the component's own type through the game's base classes and stops at the
		// first engine type, so fields declared by MonoBehaviour or other engine bases are never
		// touched. DeclaredOnly lists each level's fields once.
		for (Type t = c.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				// Private fields count only when they carry [SerializeField]. Value-type fields
				// box to a non-null value, so ints, floats, bools and enums are always skipped.
				// Fields already set by an initializer or by the builder are skipped as well.
				if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsNotSerialized || f.GetValue(c) != null) continue;
				Type ft = f.FieldType;
				if (ft.IsArray && IsEngineObject(ft.GetElementType()))
				{
					// Element i is named after the field plus i, so a Transform[] field named
					// spawnZones gets the children spawnZones0 to spawnZones5. Arrays of
					// non-engine types stay null, because the last branch excludes arrays.
					Array items = Array.CreateInstance(ft.GetElementType(), 6);
					for (int i = 0; i < items.Length; i++) items.SetValue(Make(ft.GetElementType(), f.Name + i, c.gameObject), i);
					f.SetValue(c, items);
				}
				else if (IsEngineObject(ft)) f.SetValue(c, Make(ft, f.Name, c.gameObject));
				else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
				else if (ft.IsClass && ft.IsSerializable && ft != typeof(string) && !ft.IsArray) f.SetValue(c, Activator.CreateInstance(ft));
			}
	}

	/// <summary>
	/// Only types from the engine's own assembly qualify. A field typed as one of the game's own
	/// components or assets is never created here and stays null unless a builder sets it.
	/// </summary>
	static bool IsEngineObject(Type t) { return typeof(UnityEngine.Object).IsAssignableFrom(t) && t.Assembly == typeof(GameObject).Assembly; }

	static object Make(Type type, string name, GameObject owner)
	{
		// UI element types and RectTransform are made on an object that carries a RectTransform;
		// other components go on a plain object.
		bool ui = type.Namespace == "UnityEngine.UI" || type == typeof(RectTransform);
		// A GameObject field gets a bare child of the owner that has a RectTransform and no other
		// component.
		if (type == typeof(GameObject)) return Obj(name, owner, typeof(RectTransform));
		if (typeof(Component).IsAssignableFrom(type))
		{
			GameObject go = Obj(name, owner, ui ? new[] { typeof(RectTransform) } : new Type[0]);
			// For a Transform or RectTransform field, the new object's own transform is returned
			// rather than adding a second one.
			return type == typeof(Transform) || type == typeof(RectTransform) ? go.transform : go.AddComponent(type);
		}
		// Texture2D has only a width and height constructor, so Activator cannot make it. A 1 by 1
		// Texture2D is made for both Texture and Texture2D fields.
		if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D(1, 1) { name = name };
		// The true argument lets Activator use a non-public parameterless constructor. Any other
		// engine asset type, such as AudioClip or Material, is made this way and named after the
		// field.
		var asset = (UnityEngine.Object)Activator.CreateInstance(type, true);
		asset.name = name;
		return asset;
	}

	static GameObject Camera()
	{
		GameObject cam = Obj("Main Camera");
		// Camera.main searches for this tag, so a scene that reads Camera.main finds this camera.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<AudioSource>();
		return cam;
	}

	static ForMenuAnimations Page(string name, GameObject parent, Pages page)
	{
		GameObject go = Obj(name, parent, typeof(RectTransform));
		var anim = Add<ForMenuAnimations>(go);
		anim.page = page;
		go.SetActive(false);
		return anim;
	}

	static GameObject Particle(string name)
	{
		GameObject go = Prefab(name, typeof(ParticleSystem), typeof(DeadTime));
		// deadTime is a value field, which Fill never sets, so it is given here.
		go.GetComponent<DeadTime>().deadTime = 1f;
		return go;
	}

	// ------------------------------------------------------------ scenes

	static void Boot()
	{
		GameObject configs = Obj("GameConfigs");
		Add<GameConfigs>(configs);
		Add<AndroidInApps>(configs);
		Add<UnityAdsExample>(configs);
		Add<DontDestroy>(Obj("DontDestroy"));
		GameObject delit = Obj("Delit");
		Add<Delit>(delit);
		delit.SetActive(false);
	}

	static void Menu()
	{
		GameObject cam = Camera();
		cam.AddComponent<Animator>();
		Add<MenuUnlockElementCheck>(cam);
		// Added without Fill so that the fields below can be set by hand first. The Fill at the
		// end then creates only what is still null.
		MenuManager menu = cam.AddComponent<MenuManager>();
		Add<AudioManager>(Obj("AudioManager"));
		Add<UnlockSetter>(Obj("UnlockSetter"));
		GameObject bonus = Obj("DailyBonus", null, typeof(RectTransform));
		Add<DailyBonusScript>(bonus);
		// Fill gave _HighLight six generated Images, and all six start hidden.
		foreach (Image highlight in Add<DailyBonusUIHandler>(bonus)._HighLight) highlight.gameObject.SetActive(false);

		GameObject jumpPoint = Obj("JumpPoint");
		jumpPoint.transform.position = new Vector3(-2.29f, 29f, 14f);
		GameObject player = Obj("Player", jumpPoint);
		menu.player = player.AddComponent<Animator>();
		Add<MenuCharacter>(player);
		GameObject runner = Obj("EnemyRunner");
		runner.transform.position = new Vector3(-8f, 29.879f, 18.077f);
		menu.enemy = Obj("Enemy", runner).AddComponent<Animator>();
		menu.defaultTarget = Obj("DefaultTarget").transform;
		menu.playBtnTarget = Obj("PlayTarget").transform;
		menu.storeBtTargt = Obj("StoreTarget").transform;
		menu.settingBtnTarget = Obj("SettingsTarget").transform;
		menu.upgradeTarget = Obj("UpgradeTarget").transform;
		menu.target = menu.defaultTarget;
		menu._hitParticle1 = Particle("HitParticle1");
		menu._hitParticle2 = Particle("HitParticle2");

		GameObject canvas = Obj("Canvas", null, typeof(RectTransform));
		Add<Buttons>(canvas);
		Add<ButtonActions>(canvas);
		menu.menuPage = Page("MenuPage", canvas, Pages.Menu);
		Add<MenuPageAnims>(menu.menuPage.gameObject);
		menu.themeSelctionPage = Page("ThemeSelectionPage", canvas, Pages.ThemeSelection);
		menu.scrollVal = Obj("ThemeStrip", menu.themeSelctionPage.gameObject, typeof(RectTransform));
		menu.levelSelPage = Page("LevelSelectionPage", canvas, Pages.LevlSelection);
		menu.storePage = Page("StorePage", canvas, Pages.Store);
		menu.settingsPage = Page("SettingsPage", canvas, Pages.Settings);
		Add<SettingsManager>(menu.settingsPage.gameObject);
		Add<QualityManager>(menu.settingsPage.gameObject);
		GameObject panel = Obj("SettingsPanel", menu.settingsPage.gameObject, typeof(RectTransform));
		Add<ButtonMovement>(panel).xDir = true;
		panel.GetComponent<ButtonMovement>().time = 0.5f;
		menu.upgradePage = Page("UpgradePage", canvas, Pages.Upgrades);
		// Fill comes last so that it keeps every hand-set field. It also creates storyUi, which is
		// then hidden.
		Fill(menu);
		menu.storyUi.SetActive(false);
	}

	static void ThemeSelection()
	{
		Camera();
		GameObject canvas = Obj("Canvas", null, typeof(RectTransform));
		Add<ButtonActions>(canvas);
		Add<ThemeSelAnims>(canvas);
		Add<ThemeLockCheck>(canvas);
		Obj("Themes", canvas, typeof(RectTransform));
	}

	static void LevelSelection()
	{
		Camera();
		GameObject canvas = Obj("Canvas", null, typeof(RectTransform));
		Add<ButtonActions>(canvas);
		Add<LevelsLocksCheck>(canvas);
		Obj("Levels", canvas, typeof(RectTransform));
	}

	/// <summary>The fighter's body: hand and leg colliders, model, line-cast point and camera target.</summary>
	static GameObject Fighter(GameObject go)
	{
		go.tag = "Player";
		go.AddComponent<CharacterController>();
		var control = go.AddComponent<CharacterControl>();
		GameObject model = Obj("Model", go);
		model.AddComponent<Animator>();
		Add<ForAnimationEvent>(model);
		// Each striker is a child of the body with a BoxCollider and a HandCollider. The leg flag
		// is true only for the two leg colliders.
		control.handCollider1 = Striker("handCollider1", go, false);
		control.handCollider2 = Striker("handCollider2", go, false);
		control.legCollider1 = Striker("legCollider1", go, true);
		control.legCollider2 = Striker("legCollider2", go, true);
		control.lineCastTarget = Obj("LineCastTarget", go).transform;
		control.speed = 2f;
		control.damage = 20f;
		return go;
	}

	static GameObject Striker(string name, GameObject body, bool leg)
	{
		GameObject go = Obj(name, body);
		go.AddComponent<BoxCollider>();
		go.AddComponent<HandCollider>().leg = leg;
		return go;
	}

	static GameObject Enemy(enemyType type)
	{
		// Names are one-based: enum value 0 gives Enemy1.
		GameObject go = Obj("Enemy" + ((int)type + 1));
		go.tag = "Enemy";
		go.AddComponent<CharacterController>();
		Obj("Model", go).AddComponent<Animator>();
		var enemy = go.AddComponent<EnemyCharacter>();
		GameObject hand1 = Obj("EnemyHand1", go), hand2 = Obj("EnemyHand2", go);
		enemy.handcollider1 = hand1.AddComponent<BoxCollider>();
		enemy.handCollider2 = hand2.AddComponent<BoxCollider>();
		hand1.AddComponent<HandCollider>().enemy = true;
		hand2.AddComponent<HandCollider>().enemy = true;
		enemy.weapon = Obj("Weapon", go).AddComponent<MeshFilter>();
		enemy.mainMesh = Obj("MainMesh", go);
		enemy.mainMesh.AddComponent<Renderer>();
		enemy.extraMesh = Obj("ExtraMesh", go);
		enemy.extraMesh.AddComponent<Renderer>();
		enemy.minDistancePlayer = 1.5f;
		enemy.speed = 3f;
		enemy.waitTime = 1f;
		// Filled after the hand-set fields so that those are kept. The enemy is returned as
		// whatever Engine.MakeAsset gives back.
		Fill(enemy);
		return Engine.MakeAsset(go);
	}

	static void Fight()
	{
		GameObject cam = Camera();
		var follow = cam.AddComponent<CameraEffect>();
		follow.yOffset = 2f;
		follow.distance = 6f;
		Add<AudioManager>(Obj("AudioManager"));

		GameObject player = Fighter(Obj("Player"));
		player.GetComponent<CharacterControl>().isMineControl = true;
		follow.target = Obj("CamTarget", player).transform;
		// Filled after target is set, so Fill keeps that target.
		Fill(follow);

		GameObject managers = Obj("GameManager");
		var game = managers.AddComponent<GameManager>();
		Hud(managers);
		Add<Buttons>(managers);
		game._hitParticle = Particle("HitParticle");
		game._hitParticle1 = Prefab("HitParticle1", typeof(ParticleSystem), typeof(SM_destroyThisTimed), typeof(SM_randomRotation));
		game._specialHitEffect = Particle("SpecialHitEffect");
		game.scorePopUpeffect = Prefab("ScorePopUp", typeof(TextMesh), typeof(ScoreParticle), typeof(DeadTime));
		game.scorePopUpeffect.GetComponent<DeadTime>().deadTime = 1f;
		Fill(game);
		// The Fill above runs after the particle and pop-up prefabs are set, so it keeps them. It
		// creates SkipLevelPopUp, which starts hidden.
		game.SkipLevelPopUp.SetActive(false);

		var enemies = Add<EnemyManager>(Obj("EnemyManager"));
		// Makes one enemy asset per enemyType value, in ascending value order.
		enemies._enemisPrefab = Enum.GetValues(typeof(enemyType)).Cast<enemyType>().Select(Enemy).ToArray();

		GameObject tutorial = Obj("Tutorial", null, typeof(RectTransform));
		Add<TutorialManager>(tutorial);
		tutorial.SetActive(false);

		// LevelsManager is neither added through Add nor filled, so only the fields set below get
		// values.
		var levels = Obj("LevelsManager").AddComponent<LevelsManager>();
		levels.tutoreialObj = tutorial;
		levels.levls = new GameObject[5];
		levels.startPos = new GameObject[5];
		levels.camPos = new GameObject[5];
		for (int k = 0; k < 5; k++)
		{
			levels.startPos[k] = Obj("StartPos" + k, levels.gameObject);
			levels.startPos[k].transform.position = new Vector3(10f * k, 0f, 0f);
			levels.camPos[k] = Obj("CamPos" + k, levels.gameObject);
			// Each camera point sits 2 up and 6 back from its start point, the same offsets given
			// to CameraEffect above. Levels are 10 units apart on x.
			levels.camPos[k].transform.position = new Vector3(10f * k, 2f, -6f);
			levels.levls[k] = Obj("Level" + (k + 1), levels.gameObject);
			// Levels hold 2, 2, 3, 3 and 4 enemies, sides taking turns from the right.
			for (int e = 0; e < 2 + k / 2; e++)
			{
				var creator = Obj("EnemyCreator" + e, levels.levls[k]).AddComponent<EnemyCreator>();
				// Types rotate by level and slot. For k = 2 the three creators get enemyType
				// values 2, 3 and 4; for k = 4 the four creators get 4, 0, 1 and 2.
				creator._type = (enemyType)((k + e) % 5);
				creator.fromRight = e % 2 == 0;
				creator.hitPower = 20f;
				creator.canGoBackFor = 1f;
				creator.waitTime = 1f;
				// Textures cycle through 0, 1 and 2, so the four-enemy level gets 0, 1, 2 and 0.
				creator.selectedTexture = e % 3;
			}
			levels.levls[k].SetActive(false);
		}
		levels.nextEnemyCount = new int[5];

		var blast = Obj("BlastEffect");
		blast.AddComponent<ParticleSystem>();
		Add<HelicopterFan>(Obj("Helicopter")).speed = 90f;
		GameObject box = Obj("Box");
		box.AddComponent<Renderer>();
		Add<BoxTemp>(box);
	}

	/// <summary>The fight HUD on the GameManager's object, with its result pages and closed panels.</summary>
	static UiManager Hud(GameObject managers)
	{
		var ui = managers.AddComponent<UiManager>();
		// The result pages are children of the GameManager object and start hidden, like the menu
		// pages. Fill then creates the pause and exit panels, which are hidden too.
		ui.levelComplete = Page("LevelComplete", managers, Pages.levelComplete);
		ui.levelFail = Page("LevelFail", managers, Pages.levelFail);
		Fill(ui);
		ui.pauseUi.SetActive(false);
		ui.exitUi.SetActive(false);
		return ui;
	}

	static void MultiPlayer()
	{
		Camera();
		GameObject net = Obj("NetworkManager");
		Add<NetWorkGameManager>(net);
		// Added through Add so that Fill has created the spawnZones array read below. Only the
		// first two of its six entries are placed.
		var manager = Add<NetworkManager>(net);
		Add<ServerButtonHandler>(Obj("ServerButton", null, typeof(RectTransform))).serverNumber = 0;
		Add<UIManagerMultiPlayer>(Obj("MultiPlayerUI", null, typeof(RectTransform)));

		GameObject fighter = Fighter(Obj("Fighter"));
		fighter.AddComponent<NetworkView>();
		fighter.AddComponent<NetworkFighter>();
		GameObject label = Obj("NameLabel", fighter);
		label.AddComponent<TextMesh>();
		label.AddComponent<DisplayNames>();
		// playerObject is private, so it is set by reflection after Fill. This replaces anything
		// Fill put there with the fighter asset.
		typeof(NetworkManager).GetField("playerObject", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(manager, Engine.MakeAsset(fighter));
		Transform[] zones = (Transform[])typeof(NetworkManager).GetField("spawnZones", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager);
		zones[0].position = new Vector3(-2f, 0f, 0f);
		zones[1].position = new Vector3(2f, 0f, 0f);

		// The fighters' controller reads its pause, exit and story panels through GameManager.
		GameObject managers = Obj("GameManager");
		var game = managers.AddComponent<GameManager>();
		// This GameManager is added bare and never filled; only _uiManager is set, to the HUD
		// built on the same object.
		game._uiManager = Hud(managers);
		GameObject ring = Obj("Ring");
		ring.AddComponent<BoxCollider>();
	}
}
