// The host's part, as Unity would play it: builds each scene of the build list from the game's own
// classes, wired as the scene would wire them, and runs frames from typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
	public static void Main(string[] args)
	{
		// Show formats floats through interpolation in the current culture, so fixing it to
		// invariant keeps decimal points as dots on any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Register();
		// With no argument the run starts at build index 0, the splash scene, because of the order
		// Register uses.
		Do("load " + (args.Length > 0 ? args[0] : "0"));
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Do(line);
	}

	public static void Register()
	{
		// Tests call Register from every constructor, so the guard keeps the build list from
		// getting a second copy.
		if (Engine.scenes.Count > 0)
			return;
		// Order here is the build index: 0 spl, 1 to 6 lv1 to lv6, 7 lv0, 8 menu, so "load 7" and
		// "load lv0" build the same scene.
		Engine.scenes.Add(("spl", Splash));
		for (int n = 1; n <= 6; n++)
			Engine.scenes.Add(("lv" + n, Level));
		Engine.scenes.Add(("lv0", LevelSelect));
		Engine.scenes.Add(("menu", Menu));
	}

	/// <summary>Runs one command line; what goes wrong is printed in one line and the run goes on.</summary>
	public static void Do(string line)
	{
		// Empty entries are dropped, so extra spaces change nothing; a missing argument, as in a
		// bare "load", throws inside the try and is printed.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		try
		{
			switch (w[0])
			{
				case "load":
					if (int.TryParse(w[1], out int index))
						SceneManager.LoadScene(index);
					else
						SceneManager.LoadScene(w[1]);
					// LoadScene only sets Engine.pending, so the first frame ends by clearing the
					// old objects and building the scene, and the second runs Awake, Start and
					// Update on them.
					Frames(2);
					break;
				case "wait":
					// Seconds become frames at 60 per second, rounded: "wait 0.6" runs 36 frames,
					// and "wait 0.005" rounds 0.3 to no frame at all.
					Frames((int)Math.Round(Number(w[1]) * 60));
					break;
				case "click":
					// Listeners run at once and no frame follows, so anything a script does later
					// in Update needs a following wait.
					Shown(w[1]).GetComponent<Button>().onClick.Invoke();
					break;
				case "down":
					Shown(w[1]).GetComponent<touchButton>().PressDown();
					break;
				case "up":
					Shown(w[1]).GetComponent<touchButton>().Release();
					break;
				case "key":
					// Enum.Parse throws on any name outside the stub's five keys. Hold puts the
					// key into pressed and the frame moves that set to down, so GetKeyDown is true
					// for exactly that one frame.
					var key = Enum.Parse<KeyCode>(w[1]);
					Engine.Hold(key);
					Frames(1);
					Engine.Release(key);
					break;
				case "hit":
				case "stay":
					Contact(w[1], w[2], w[0] == "hit" ? "OnTriggerEnter2D" : "OnTriggerStay2D");
					break;
				case "land":
				case "leave":
					Contact(w[1], w[2], w[0] == "land" ? "OnCollisionEnter2D" : "OnCollisionExit2D");
					break;
				case "move":
					// Setting a transform's position shifts its children by the same offset, so
					// moving a parent carries its marker points along; z is always 0.
					Find(w[1]).transform.position = new Vector3(Number(w[2]), Number(w[3]), 0);
					break;
				case "show":
					Show();
					break;
				default:
					Console.WriteLine("unknown command " + w[0]);
					break;
			}
		}
		catch (Exception e)
		{
			Console.WriteLine(line + ": " + e.Message);
		}
	}

	static void Frames(int count)
	{
		// Stops early once a script has quit, so no frames run after Application.Quit.
		for (int i = 0; i < count && !Engine.quit; i++)
			Engine.Frame(1f / 60);
	}

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>The first active object of that name, else the first inactive one.</summary>
	public static GameObject Find(string name)
	{
		// OrderBy is stable and false sorts before true, so active objects come first and ties
		// keep creation order; of two buttons named "replay", the one under the shown popup wins.
		var all = Engine.objects.Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy);
		return all.FirstOrDefault() ?? throw new ArgumentException("no object " + name);
	}

	static GameObject Shown(string name)
	{
		var g = Find(name);
		// A control under an inactive parent counts as hidden too, since activeInHierarchy checks
		// every ancestor.
		return g.activeInHierarchy ? g : throw new ArgumentException(name + " is hidden");
	}

	/// <summary>Both ways; a collision's contact point is at the other's position.</summary>
	static void Contact(string a, string b, string message)
	{
		var one = Shown(a).GetComponent<Collider2D>();
		var two = Shown(b).GetComponent<Collider2D>();
		if (!one.enabled || !two.enabled)
		{
			Console.WriteLine("a collider is disabled");
			return;
		}
		bool trigger = message.StartsWith("OnTrigger");
		// Each side receives the other: the other's collider for a trigger, or a Collision2D built
		// from the other's object; the first named object gets the message first.
		one.gameObject.SendMessage(message, trigger ? two : new Collision2D(two.gameObject, two.transform.position));
		two.gameObject.SendMessage(message, trigger ? one : new Collision2D(one.gameObject, one.transform.position));
	}

	static void Show()
	{
		var scene = SceneManager.GetActiveScene();
		Console.WriteLine($"scene {scene.name} ({scene.buildIndex}) time {Time.time:0.00} timeScale {Time.timeScale}");
		// Only objects active in the hierarchy are listed, in creation order, with velocity,
		// slider or text added when present.
		foreach (var g in Engine.objects.Where(g => g.activeInHierarchy))
		{
			var t = g.transform;
			var body = g.GetComponent<Rigidbody2D>();
			var slider = g.GetComponent<Slider>();
			var text = g.GetComponent<Text>();
			Console.WriteLine($"  {g.name} ({t.position.x:0.##}, {t.position.y:0.##}) rot {t.rotation.eulerAngles.z:0.#} scale {t.localScale.x}"
				+ (body == null ? "" : $" v ({body.velocity.x:0.##}, {body.velocity.y:0.##}) kinematic {body.isKinematic}")
				+ (slider == null ? "" : $" slider {slider.value}/{slider.maxValue}")
				+ (text == null ? "" : $" text \"{text.text}\""));
		}
	}

	static GameObject Obj(string name, float x = 0, float y = 0, string tag = "Untagged", GameObject parent = null, bool active = true)
	{
		var g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, 0);
		// Position is set before the parent, so the given coordinates are world ones; after that
		// the child follows its parent's moves.
		g.transform.parent = parent?.transform;
		g.SetActive(active);
		return g;
	}

	static GameObject Btn(string name, Action onClick, GameObject parent = null, bool active = true)
	{
		var g = Obj(name, parent: parent, active: active);
		var button = g.AddComponent<Button>();
		if (onClick != null)
			button.onClick.AddListener(onClick);
		return g;
	}

	static T With<T>(GameObject g) where T : Component, new()
	{
		// The plain Collider2D goes in before the script so that Contact finds a collider on the
		// object.
		g.AddComponent<Collider2D>();
		return g.AddComponent<T>();
	}

	/// <summary>Sets a field as the Inspector would, private [SerializeField] ones too.</summary>
	static void Set(object target, string field, object value) =>
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

	static void Splash()
	{
		var spl = Obj("splash").AddComponent<splControl>();
		spl.popupNetwork = Obj("popupNetwork", active: false);
		// The start button is a child of the inactive popupNetwork, so click refuses it until that
		// popup is shown.
		spl.btnStartGame = Btn("btnStartGame", null, spl.popupNetwork).GetComponent<Button>();
	}

	static void Menu()
	{
		var menu = Obj("menu").AddComponent<MenuDemoControl>();
		menu.NextScenes = "lv0";
		menu._loading = Obj("loading", active: false).AddComponent<LoadingScenesControll>();
		menu.MoreGameQuit = Obj("MoreGameQuit", active: false);
		Btn("Play", menu.Play);
		var more = Obj("downloadGame").AddComponent<DownloadGame>();
		more.popupV = Obj("popupMoreGames", active: false);
		more.icon = Obj("icon", parent: more.popupV).AddComponent<Image>();
		Btn("MoreGames", more.GameTrongName);
	}

	static void LevelSelect()
	{
		var s = Obj("levelSelect").AddComponent<ButtonStartGame>();
		s.PopupSL = Obj("PopupSL", active: false);
		Btn("btnPlay", s.playGame);
		Btn("btnBack", s.back, s.PopupSL);
		s.btnOnS = Btn("btnOnS", s.Onsound);
		s.btnOffS = Btn("btnOffS", s.OffSound, active: false);
		s.btnNext = Btn("btnNext", s.Next);
		s.btnPrevie = Btn("btnPrevie", s.Prive);
		s.Ima123 = Obj("Ima123");
		s.Ima456 = Obj("Ima456", active: false);
		s.Ima789 = Obj("Ima789", active: false);
		Btn("btnlv1", s.lv1);
		// Each loop step takes its method from open[n - 2]: n = 2 takes lv2xanh and n = 6 takes
		// lv6xanh.
		Action[] open = { s.lv2xanh, s.lv3xanh, s.lv4xanh, s.lv5xanh, s.lv6xanh };
		for (int n = 2; n <= 6; n++)
		{
			// Set fills these fields by name, and a wrong name makes SetValue throw. The plain
			// buttons get no listener, and each xanh twin starts hidden.
			Set(s, "btnlv" + n, Btn("btnlv" + n, null));
			Set(s, "btnlv" + n + "xanh", Btn("btnlv" + n + "xanh", open[n - 2], active: false));
		}
	}

	/// <summary>The one layout of lv1 to lv6, left to right.</summary>
	static void Level()
	{
		// The player's first collider is the CapsuleCollider2D, which Contact picks up; its
		// Animator and AudioSource are shared below by InputManager and PlayerHeal.
		var player = Obj("Player", 0, 1, "Player");
		player.AddComponent<PlayerController>();
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<CapsuleCollider2D>();
		var anim = player.AddComponent<Animator>();
		var sound = player.AddComponent<AudioSource>();

		// bum, bulletE and bullet start inactive and serve as originals for Instantiate, whose
		// copies come out active.
		var bum = Obj("bum", active: false);
		bum.AddComponent<DestroyME>().aliveTime = 0.5f;
		var bulletE = Obj("bulletE", tag: "bulletE", active: false);
		With<bulletController>(bulletE).bum = bum;
		var bullet = Obj("bullet", tag: "bulletP", active: false);
		bullet.AddComponent<Collider2D>();

		var input = player.AddComponent<InputManager>();
		input.anim = anim;
		input.AudioShoot = sound;
		input.shotHere = Obj("shotHere", 1, 1, parent: player).transform;
		input.bullet = bullet.AddComponent<Rigidbody2D>();
		// The four touch buttons go into InputManager's fields by name; "A", "D", "jump" and
		// "shoot" are the names the down and up commands take.
		Set(input, "btnA", Obj("A").AddComponent<touchButton>());
		Set(input, "btnD", Obj("D").AddComponent<touchButton>());
		Set(input, "btnSpace", Obj("jump").AddComponent<touchButton>());
		Set(input, "btnShoot", Obj("shoot").AddComponent<touchButton>());

		var heal = player.AddComponent<PlayerHeal>();
		heal.slidePlayer = Obj("health").AddComponent<Slider>();
		heal.anim = anim;
		heal.AudioDie = sound;
		heal.gameOV = Obj("gameOver", active: false);
		heal.gameOV1 = Obj("gameOver2", active: false);
		Btn("watch", heal.btnWatch, heal.gameOV);
		var energy = Obj("energyText");
		energy.AddComponent<Text>();
		energy.AddComponent<textEnergy>();

		Surface("Ground", 0, 0, 40);
		var platform = Surface("platform", 10, 2, 4).AddComponent<ControllRope>();
		platform.moveSpeed = 2;
		// The three points are children of the platform, so whenever the platform moves they move
		// by the same amount.
		platform.posH1 = Obj("p1", 10, 2, parent: platform.gameObject).transform;
		platform.posH2 = Obj("p2", 16, 2, parent: platform.gameObject).transform;
		platform.posH3 = Obj("p3", 13, 2, parent: platform.gameObject).transform;
		var falling = Surface("fallingPlatform", 22, 2, 4);
		falling.AddComponent<Rigidbody2D>().isKinematic = true;
		falling.AddComponent<ControllRope>();
		var rope = Obj("rope", 30, 4, "rope", active: false);
		rope.AddComponent<Collider2D>();
		var holder = Obj("ropeHolder", 30, 6);
		var invi = holder.AddComponent<invirope>();
		invi.rope = rope;
		invi.anim = holder.AddComponent<Animator>();
		invi.timeInvi = 4;
		invi.timeT = 1;
		Obj("fire", 35, 0, "fire").AddComponent<Collider2D>();
		Obj("Energy1", 5, 1, "Energy").AddComponent<Collider2D>();
		Obj("Energy2", 8, 1, "Energy").AddComponent<Collider2D>();

		var enemy = With<EnemyHeal>(Obj("enemy", 45, 1, "enemy"));
		enemy.gameObject.AddComponent<Animator>();
		enemy.audioEnemy = enemy.gameObject.AddComponent<AudioSource>();
		enemy.healValue = 3;
		// The enemy and, further down, the boss share this one bulletE body as their original.
		enemy.bulletE = bulletE.AddComponent<Rigidbody2D>();
		enemy.shotHere = Obj("enemyShot", 44, 1, parent: enemy.gameObject).transform;
		enemy.ForceX = -5;
		enemy.bum = bum;
		var down = With<Enemydown>(Obj("enemyDown", 55, 6, "enemy"));
		down.lowY = -10;
		down.gameObject.AddComponent<Rigidbody2D>().isKinematic = true;

		var boss = Obj("boss", 70, 3, "enemy");
		boss.AddComponent<CapsuleCollider2D>();
		var bc = boss.AddComponent<bossController>();
		bc.bossbum = Obj("bossbum", active: false);
		bc.bossbum.AddComponent<DestroyME>().aliveTime = 1;
		bc.player = player;
		bc.bulletSpeed = 50;
		bc.healValue = 5;
		bc.SliderBoss = Obj("bossHealth").AddComponent<Slider>();
		bc.bulletE = enemy.bulletE;
		bc.shotHere = Obj("bossShot", 69, 3, parent: boss).transform;
		bc.wall = Obj("wall", 75, 1);
		// b1 to b4 are the corners of a 4 by 3 rectangle spanning x 66 to 70 and y 3 to 6,
		// children of the boss.
		bc.posH1 = Obj("b1", 70, 3, parent: boss).transform;
		bc.posH2 = Obj("b2", 66, 3, parent: boss).transform;
		bc.posH3 = Obj("b3", 66, 6, parent: boss).transform;
		bc.posH4 = Obj("b4", 70, 6, parent: boss).transform;

		var goal = With<GameControler>(Obj("goal", 80, 1));
		goal.popupGO = heal.gameOV;
		goal.popupGO2 = heal.gameOV1;
		goal.popupV = Obj("victory", active: false);
		goal.PopPause = Obj("pause", active: false);
		// Two buttons are named "replay" and two "back"; Find resolves each name to the one whose
		// popup is shown.
		Btn("replay", goal.btnRePlay, heal.gameOV);
		Btn("replay", goal.btnRePlay, heal.gameOV1);
		Btn("next", goal.btnNext, goal.popupV);
		Btn("back", goal.btnBack, goal.popupV);
		Btn("resume", goal.resume, goal.PopPause);
		Btn("back", goal.btnBack, goal.PopPause);
	}

	static GameObject Surface(string name, float x, float y, float width)
	{
		var g = Obj(name, x, y, "Ground");
		g.AddComponent<Collider2D>();
		g.AddComponent<SpriteRenderer>().size = new Vector2(width, 1);
		return g;
	}
}
