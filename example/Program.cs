// The engine's and headset's part: builds the scenes, runs frames and plays typed commands.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program {

	public static GameObject player, head;
	static string[] elements = { "H", "O", "C", "N", "Na", "Cl" };
	/// <summary>
	/// Level n uses formulas[n - 1], so levels 1 to 3 are puzzles; any higher level builds the
	/// TapToStart scene.
	/// </summary>
	static string[][] formulas = { new[] { "H", "H", "O" }, new[] { "C", "O", "O" }, new[] { "Na", "Cl" } };

	public static void Main() {
		Begin();
		for (string line; (line = Console.ReadLine()) != null;)
			Run(line);
	}

	/// <summary>
	/// Also restarts the game. The assets are overwritten, not added to. LoadLevel only records
	/// index 0, so the one Frame here updates whatever scene is live, then drops its unkept objects
	/// and builds the menu.
	/// </summary>
	public static void Begin() {
		Resources.assets["Audio/Chem_Music"] = new AudioClip { name = "Chem_Music" };
		foreach (string e in elements)
			Resources.assets["small_icons/tarer/" + e] = new Sprite { name = e };
		SceneManager.build = Build;
		Application.LoadLevel(0);
		SceneManager.Frame();
	}

	// Each command ends with one frame; a tap is pressed for that frame only.
	public static void Run(string line) {
		string[] w = line.Split(' ');
		try {
			if (w[0] == "look") {
				head.transform.forward = new Vector3(float.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3])).normalized;
				RaycastHit hit;
				// The ray starts at the player's position and reaches 4 units, so from the origin
				// look 0 0 1 hits button_01 at z 3, whose 0.5 sphere begins at 2.5.
				Debug.Log("gaze on " + (Physics.Raycast(new Ray(player.transform.position, head.transform.forward), out hit, 4) ? hit.collider.gameObject.name : "nothing"));
			} else if (w[0] == "tap")
				Cardboard.SDK.Triggered = true;
			else if (w[0] == "wait")
				for (int i = 1; i < Math.Round(float.Parse(w[1]) / Time.deltaTime); i++)
					SceneManager.Frame();
			else if (w[0] == "press") {
				// The optional fourth word is a 1-based index among active objects of that name,
				// so press Item OpenAppUrl 8 takes the eighth; an index past the end throws and is
				// logged below.
				GameObject g = SceneManager.objects.Where(o => o.name == w[1] && o.activeInHierarchy).ElementAt(w.Length > 3 ? int.Parse(w[3]) - 1 : 0);
				// The first component with a public method of that name wins, and it is invoked
				// with no arguments.
				Component c = g.GetComponents<Component>().First(k => k.GetType().GetMethod(w[2]) != null);
				c.GetType().GetMethod(w[2]).Invoke(c, null);
			} else {
				// Unknown commands print this help and return before the frame, so no time passes.
				Debug.Log("commands: look, tap, wait, press");
				return;
			}
			// For wait this is the last frame of the count, since the loop above starts at 1: wait
			// 1 runs round(1 / 0.05) = 20 frames in all.
			SceneManager.Frame();
			Cardboard.SDK.Triggered = false;
		} catch (Exception e) {
			// Unwraps the TargetInvocationException from Invoke, so the error raised in the
			// pressed method is printed.
			Debug.Log(e.GetBaseException());
		}
	}

	/// <summary>
	/// Called by SceneManager after the old level's objects are dropped, so Cardboard, Player and
	/// its child head are made anew each load.
	/// </summary>
	static void Build(int level) {
		GameObject cardboard = Make("Cardboard");
		cardboard.AddComponent<Cardboard>();
		player = Make("Player");
		head = Make("CardbrdHead", player);
		if (level == 0)
			Menu(cardboard);
		else if (level <= formulas.Length)
			Level(formulas[level - 1]);
		else
			player.AddComponent<TapToStart>();
	}

	/// <summary>
	/// The four buttons are children of the hidden gameMenu, each 3 units out in a different
	/// horizontal direction; button_01, tagged newgame, lies ahead on +z.
	/// </summary>
	static void Menu(GameObject cardboard) {
		GameObject music = Make("Music");
		music.AddComponent<AudioSource>();
		music.AddComponent<BackgroundSound>();
		StartGame start = player.AddComponent<StartGame>();
		start.CardbrdHead = head;
		GameObject menu = Make("gameMenu", null, false);
		start.button_01 = Solid("button_01", "newgame", new Vector3(0, 0, 3), 0.5f, menu);
		start.button_01.AddComponent<Animator>();
		start.button_02 = Solid("button_02", "continue", new Vector3(3, 0, 0), 0.5f, menu);
		start.button_02.AddComponent<Animator>();
		Solid("Buy", "Buy", new Vector3(-3, 0, 0), 0.5f, menu);
		Solid("Playagain", "Playagain", new Vector3(0, 0, -3), 0.5f, menu);

		MoreGamesController more = Make("MoreGames").AddComponent<MoreGamesController>();
		more.gameMenu = menu;
		more.CardBoard_qimia = cardboard;
		more.Pricel_on = Make("Pricel_on", null, false);
		more.panelPrefab = Prefab(Make("Panel"));
		Item item = Make("Item").AddComponent<Item>();
		item.nameText = Make("Name", item.gameObject).AddComponent<Text>();
		item.buttonImage = Make("Icon", item.gameObject).AddComponent<RawImage>();
		more.itemPrefab = Prefab(item.gameObject);
		more.myScrollRect = Make("Scroll", more.gameObject).AddComponent<ScrollRect>();
		more.Content = Make("Content", more.myScrollRect.gameObject).transform;
		Make("Iap").AddComponent<Iap_config>();
	}

	static void Level(string[] formula) {
		player.AddComponent<CharacterController>();
		player.AddComponent<AudioSource>();
		head.AddComponent<AudioSource>();
		Move move = player.AddComponent<Move>();
		move.CardbrdHead = head;
		// Five places 3 units from the origin on every side but the front, where the DoorCheck
		// trigger sits at z 2.
		Vector3[] around = { new Vector3(3, 0, 0), new Vector3(-3, 0, 0), new Vector3(0, 0, -3), new Vector3(0, 3, 0), new Vector3(0, -3, 0) };
		foreach (Vector3 at in around) {
			move.place.Add(Solid("Place" + move.place.Count, "Untagged", at, 0.3f));
			Make("Stand", move.place.Last());
		}
		// Elements and decoys wait out of sight; a Text's lineSpacing is its sprite's index.
		foreach (string e in formula.Concat(elements.Except(formula).Take(around.Length - formula.Length)))
			Solid(e, formula.Contains(e) ? "element" : "falsetarr", new Vector3(0, -50, 0), 0.5f).AddComponent<Text>().lineSpacing = Array.IndexOf(elements, e);
		move.formula_array_final = formula;
		move.Texteri_qanak = formula.Length;
		move.emptySprite = new Sprite { name = "empty" };
		move.image_convas = formula.Select((e, i) => Make("Slot" + i).AddComponent<Image>()).ToArray();
		foreach (Image slot in move.image_convas) {
			slot.sprite = move.emptySprite;
			Make("Label", slot.gameObject).AddComponent<Text>();
		}
		move.Door = Make("Door");
		move.Door.AddComponent<Animator>();
		move.Level_test = Make("Level_test").AddComponent<Image>();
		move.Level_test.gameObject.AddComponent<Animator>();
		move.Plane_Door = Make("Plane_Door");
		move.Taptostart = Make("Taptostart");
		move.Pricel = Hidden("Pricel");
		move.Excellent = Hidden("Excellent");
		move.Take = Hidden("Take");
		move.Throw = Hidden("Throw");
		move.txt = Make("txt").AddComponent<Text>();
		move.speed = 2;
		// CharacterController.Move calls OnTriggerEnter on the player's behaviours when a step
		// crosses into this 0.5 sphere.
		Solid("DoorCheck", "Untagged", new Vector3(0, 0, 2), 0.5f).GetComponent<Collider>().isTrigger = true;
	}

	static GameObject Make(string name, GameObject parent = null, bool shown = true) {
		GameObject g = new GameObject(name);
		g.transform.parent = parent ? parent.transform : null;
		g.SetActive(shown);
		return g;
	}

	static GameObject Solid(string name, string tag, Vector3 at, float radius, GameObject parent = null) {
		GameObject g = Make(name, parent);
		g.tag = tag;
		g.transform.position = at;
		g.AddComponent<Collider>().radius = radius;
		return g;
	}

	static Image Hidden(string name) {
		return Make(name, null, false).AddComponent<Image>();
	}

	// A prefab is an asset, not a live object of the scene.
	static GameObject Prefab(GameObject g) {
		// Matching on root drops the object with all its descendants, such as Item's Name and
		// Icon; copies made by Instantiate join the scene again.
		SceneManager.objects.RemoveAll(o => o.transform.root == g.transform);
		return g;
	}
}
