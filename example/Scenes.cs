// The scenes that Unity's editor would hold, built in their plainest form for the stand-in engine.
// The real scenes, art, sounds and clips are not in the repository: sprites and sounds here are blank placeholders.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Only Ground is put on this layer; Player turns it into the mask 1 &lt;&lt; 8 = 256, so the
	/// ground check hits nothing else.
	/// </summary>
	public const int GroundLayer = 8;

	public static void Register()
	{
		SceneManager.Register("Main", MainMenu);
		for (int level = 1; level <= 9; level++)
		{
			// A per-iteration copy is needed because the for-loop variable is shared by all
			// iterations; capturing level directly would make every lambda build level 10.
			int number = level;
			SceneManager.Register("Green Level " + number, () => Level(number));
		}
	}

	static void MainMenu()
	{
		GameObject canvas = new GameObject("Canvas");
		MainMenuManager menu = canvas.AddComponent<MainMenuManager>();
		menu.twitterMessage = "Playing Green Level";
		menu.levelSelectPanal = Child("LevelPanel", canvas.transform, 0, 0);
		ButtonOn("Play", canvas, () => menu.SelectLevelPanal(true));
		ButtonOn("Twitter", canvas, menu.Twitter);
		ButtonOn("Back", menu.levelSelectPanal, () => menu.SelectLevelPanal(false));
		Action[] starts = { menu.StartLevelA, menu.StartLevelB, menu.StartLevelC, menu.StartLevelD, menu.StartLevelE, menu.StartLevelF, menu.StartLevelG, menu.StartLevelH, menu.StartLevelI };
		// There are nine start actions but eight slots: Level 1's button is not stored, and button
		// i goes to slot i - 1, so Level 2 lands in slot 0 and Level 9 in slot 7.
		menu.levelButtons = new Button[8];
		for (int i = 0; i < starts.Length; i++)
		{
			Button button = ButtonOn("Level " + (i + 1), menu.levelSelectPanal, starts[i]);
			if (i > 0)
			{
				menu.levelButtons[i - 1] = button;
			}
		}
		// The panel is hidden only after its buttons exist; while it is inactive, its buttons are
		// neither listed by Show nor clickable.
		menu.levelSelectPanal.SetActive(false);
	}

	static void Level(int number)
	{
		GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
		manager.MainMenuName = "Main";
		// Level 9 leads back to the menu; the level code carries the next level's number, so level
		// 3 gets "abclevel4".
		manager.nextScene = number < 9 ? "Green Level " + (number + 1) : "Main";
		manager.levelCode = "abclevel" + (number + 1);
		manager.bestTime = 20;
		manager.fadeOutTime = 0.1f;
		manager.playerPos = new Vector3(0, 0.5f);
		Hud(manager);

		// The player must exist before the camera looks for the Player tag, which matches the
		// trigger child built in Player, not the PlayerSpone root.
		Player(0, 0.5f);
		CamaraController camera = new GameObject("Main Camera").AddComponent<CamaraController>();
		camera.transform.position = new Vector3(0, 1, -10);
		camera.player = GameObject.FindGameObjectWithTag("Player");
		// Centred at x 20 and 50 wide, the ground spans -5 to 45 with its top at y 0; the walls at
		// -4 and 44 close it off inside that span.
		Box("Ground", 20, -0.5f, 50, 1, false).layer = GroundLayer;
		Box("Wall", -4, 1, 1, 4, false);
		Box("Wall", 44, 1, 1, 4, false);
		foreach (float x in new[] { 3f, 5f })
		{
			GameObject coin = Box("Gold", x, 0.5f, 0.5f, 0.5f, true);
			coin.tag = "Gold";
			coin.AddComponent<GoldCollect>().goldParicl = Effect("Gold Effect");
		}
		GameObject water = Box("Water", 9, 0.25f, 1, 0.5f, true);
		water.tag = "Water";
		water.AddComponent<MeshRenderer>();
		PlayerDamager damager = water.AddComponent<PlayerDamager>();
		damager.DamageRate = 30;
		damager.Efx = Effect("Splash");
		LifePack life = Box("LifePack", 13, 0.5f, 0.5f, 0.5f, true).AddComponent<LifePack>();
		life.lifeAmount = 20;
		life.lifeParticle = Effect("Life Effect");
		Box("CheckPoint", 16, 1, 0.5f, 2, true).AddComponent<CheckPoint>();
		Box("Spikes", 20, 0.25f, 1, 0.5f, true).AddComponent<PlayerKilling>().KillRate = 1;
		// The patrol points land at x 25 and 29 with the body at 27, because the enemy object sits
		// at the origin, so its children's local positions equal world ones.
		LandEnemyAt(27, 2);
		Box("Finish", 38, 1, 1, 2, true).AddComponent<Finisher>();
	}

	static void Hud(GameManager manager)
	{
		GameObject canvas = new GameObject("Canvas");
		manager.TopMenu = Child("TopMenu", canvas.transform, 0, 0);
		manager.topMenuTimeText = TextOn("Time", manager.TopMenu);
		manager.times = manager.topMenuTimeText.gameObject.AddComponent<TimeSetup>();
		manager.TopMenuGoldText = TextOn("Gold", manager.TopMenu);
		// The button is given a null listener because the PauseButton to call is added only
		// afterwards; its handler is attached two lines below.
		Button pause = ButtonOn("Pause", manager.TopMenu, null);
		PauseButton pauseButton = pause.gameObject.AddComponent<PauseButton>();
		pause.onClick.AddListener(pauseButton.PressPauseMenu);
		pauseButton.time = manager.times;
		manager.Life1 = ImageOn("Life1", manager.TopMenu).gameObject;
		manager.Life2 = ImageOn("Life2", manager.TopMenu).gameObject;
		manager.Life3 = ImageOn("Life3", manager.TopMenu).gameObject;
		Image bar = ImageOn("Health", manager.TopMenu);
		bar.gameObject.AddComponent<HelthBar>().bar = bar;
		manager.ControlButton = Child("ControlButton", canvas.transform, 0, 0);

		manager.OverMenu = Child("OverMenu", canvas.transform, 0, 0);
		manager.OverMenu.AddComponent<CanvasGroup>();
		manager.ribon = ImageOn("Ribbon", manager.OverMenu);
		// These sprites carry names only; their names are what Show prints if either ends up on an
		// image.
		manager.gameOver = new Sprite { name = "Game Over" };
		manager.levelEnd = new Sprite { name = "Level Complete" };
		manager.GameOverGoldText = TextOn("Gold", manager.OverMenu);
		manager.GameOverTimeText = TextOn("Time", manager.OverMenu);
		manager.Star1 = ImageOn("Star1", manager.OverMenu).gameObject;
		manager.Star2 = ImageOn("Star2", manager.OverMenu).gameObject;
		manager.Star3 = ImageOn("Star3", manager.OverMenu).gameObject;
		manager.nextLevel = ButtonOn("Next", manager.OverMenu, manager.NextSceneIs);
		ButtonOn("Restart", manager.OverMenu, manager.RestartGame);
		ButtonOn("Main Menu", manager.OverMenu, manager.MainMenu);
		// The stars sit under OverMenu, so hiding it already hides them; each is also hidden
		// itself, so a later SetActive(true) on the menu alone does not show them.
		foreach (GameObject hidden in new[] { manager.Star1, manager.Star2, manager.Star3, manager.OverMenu })
		{
			hidden.SetActive(false);
		}

		GameObject pauseMenu = Child("PauseMenu", canvas.transform, 0, 0);
		PauseMenu menu = pauseMenu.AddComponent<PauseMenu>();
		menu.TopMenu = manager.TopMenu;
		menu.ControllMenu = manager.ControlButton;
		ButtonOn("Play", pauseMenu, menu.PlayButton);
		ButtonOn("Restart", pauseMenu, menu.RestartGame);
		ButtonOn("Main Menu", pauseMenu, menu.MainMenu);
		pauseButton.PauseMenu = pauseMenu;
		pauseMenu.SetActive(false);
	}

	public static PlayerController Player(float x, float y)
	{
		// With the root at y 0.5 and a box 1 high, its bottom rests on the ground's top at y 0.
		GameObject root = Box("PlayerSpone", x, y, 0.6f, 1, false);
		root.tag = "PlayerSpone";
		Animator anim = root.AddComponent<Animator>();
		// ChooseState takes the first state whose test holds, so Attack must precede JumpAttack:
		// IsAttack with IsGround gives Attack, IsAttack alone gives JumpAttack, and neither gives
		// Idle.
		anim.states.Add(("Attack", a => a.GetBool("IsAttack") && a.GetBool("IsGround")));
		anim.states.Add(("JumpAttack", a => a.GetBool("IsAttack")));
		root.AddComponent<AudioSource>();
		PlayerController controller = root.AddComponent<PlayerController>();
		controller.runSpeed = 5;
		controller.airSpeed = 3;
		controller.jumpPower = 7;
		controller.jumpSound = new AudioClip { name = "Jump" };
		// These fields are set by name through reflection; a misspelt name makes GetField return
		// null and the call throw.
		Engine.SetField(controller, "myBody", root.GetComponent<Rigidbody2D>());
		Engine.SetField(controller, "anim", anim);
		// DownCollider at local -0.5 sits at the feet (world y 0), and GroundChecker at -0.6 sits
		// at y -0.1, just inside the ground that spans -1 to 0.
		Engine.SetField(controller, "downCollider", Child("DownCollider", root.transform, 0, -0.5f));
		Engine.SetField(controller, "groundMask", (LayerMask)(1 << GroundLayer));
		controller.groundChecker = Child("GroundChecker", root.transform, 0, -0.6f).transform;
		Box("Player", 0, 0, 1, 1, true, root.transform).tag = "Player";
		// The saw trigger rides 0.8 to the right of the root, overlapping the player's box.
		controller.EnemyDamager = Box("Saw", 0.8f, 0, 1, 1, true, root.transform);
		controller.EnemyDamager.tag = "PlayerSaw";
		controller.EnemyDamager.AddComponent<EnemyDamager>().DamageRate = 25;
		PlayerHealth health = root.AddComponent<PlayerHealth>();
		health.Life = 100;
		health.anim = anim;
		health.hitSound = new AudioClip { name = "Hit" };
		health.BloodEfx = Effect("Blood");
		return controller;
	}

	public static LandEnemy LandEnemyAt(float x, float range)
	{
		LandEnemy enemy = new GameObject("LandEnemy").AddComponent<LandEnemy>();
		enemy.TargetPoints = new[] { Child("Point A", enemy.transform, x - range, 0.5f).transform, Child("Point B", enemy.transform, x + range, 0.5f).transform };
		enemy.Speed = 1.5f;
		enemy.BloodParticle = Effect("Blood");
		enemy.body = enemy.playerCollider = Box("Enemy", x, 0.5f, 1, 1, true, enemy.transform);
		enemy.body.tag = "Enemy";
		EnemyHealth health = enemy.body.AddComponent<EnemyHealth>();
		health.Life = 50;
		health.anim = enemy.body.AddComponent<Animator>();
		health.healthBar = Child("Health", enemy.body.transform, 0, 0.8f).AddComponent<Slider>();
		health.BloodEFX = Effect("Blood");
		health.hitSound = new AudioClip { name = "Enemy Hit" };
		enemy.body.AddComponent<AudioSource>();
		return enemy;
	}

	public static GameObject Box(string name, float x, float y, float width, float height, bool trigger, Transform parent = null)
	{
		GameObject obj = Child(name, parent, x, y);
		BoxCollider2D box = obj.AddComponent<BoxCollider2D>();
		box.size = new Vector2(width, height);
		box.isTrigger = trigger;
		return obj;
	}

	/// <summary>
	/// The parent is set first, while the new object is at the origin, and then localPosition is
	/// written, so x and y are relative to the parent: GroundChecker at (0, -0.6) under a root at
	/// (0, 0.5) lands at (0, -0.1).
	/// </summary>
	public static GameObject Child(string name, Transform parent, float x, float y)
	{
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent;
		obj.transform.localPosition = new Vector3(x, y);
		return obj;
	}

	/// <summary>
	/// Prefab takes the effect and its children out of the scene list, so the frame loop never
	/// finds or updates it; copies made with Instantiate join the scene through the GameObject
	/// constructor.
	/// </summary>
	public static GameObject Effect(string name)
	{
		GameObject effect = new GameObject(name);
		effect.AddComponent<DestroyMe>().desTime = 0.5f;
		return Engine.Prefab(effect);
	}

	public static Button ButtonOn(string name, GameObject parent, Action onClick)
	{
		// The button's name is what Program's click command matches.
		Button button = Child(name, parent.transform, 0, 0).AddComponent<Button>();
		button.onClick.AddListener(onClick);
		return button;
	}

	static Text TextOn(string name, GameObject parent) => Child(name, parent.transform, 0, 0).AddComponent<Text>();

	static Image ImageOn(string name, GameObject parent) => Child(name, parent.transform, 0, 0).AddComponent<Image>();
}
