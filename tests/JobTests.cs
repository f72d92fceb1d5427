/*
 * xUnit tests that play the game through Program.Run's typed commands and assert on the lines the
 * stubbed engine prints, on Application.loadedLevel and on PlayerPrefs. Play captures everything
 * logged while a batch of commands runs. Find, Aim and WalkInto turn scene objects into look, tap
 * and wait commands, and Raise fires the billing stub's events by hand. Scene state, PlayerPrefs
 * and the Cardboard SDK are static, so the scene tests call Program.Begin to reload the menu, and
 * values such as level_num persist across Play calls within a test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

public class JobTests {

	/// <summary>
	/// Console.Out is swapped only around the commands, so the returned text holds every Debug.Log
	/// line they caused.
	/// </summary>
	static string Play(params string[] lines) {
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		foreach (string line in lines)
			Program.Run(line);
		Console.SetOut(console);
		return output.ToString();
	}

	/// <summary>
	/// With placed true it skips the unparented originals and picks a piece sitting under a Place.
	/// </summary>
	static GameObject Find(string name, bool placed = false) {
		return SceneManager.objects.First(g => g.name == name && g.activeInHierarchy && (!placed || g.transform.parent != null));
	}

	static string Aim(GameObject target) {
		Vector3 d = target.transform.position - Program.player.transform.position;
		return "look " + d.x + " " + d.y + " " + d.z;
	}

	static void WalkInto(string seen) {
		Play(Aim(Find("DoorCheck")), Program.player.GetComponent<Move>().Check ? "wait 0.05" : "tap");
		// Waits one frame at a time, at most 100 frames or 5 s, until the awaited line appears.
		for (int i = 0; i < 100 && !Play("wait 0.05").Contains(seen); i++) {
		}
	}

	/// <summary>
	/// A field-like static event keeps its delegate in a private field of the same name; with no
	/// subscriber GetValue gives null and the call throws.
	/// </summary>
	static void Raise(string storeEvent, params object[] args) {
		((Delegate)typeof(GoogleIAB).GetField(storeEvent, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).DynamicInvoke(args);
	}

	[Fact]
	public void PlayerInfoIsSavedAndLoadedUnderTheSameKeys() {
		GameInfo.PlayerName = "Ani";
		GameInfo.PlayerLevel = 2;
		GameInfo.Stamina = 3;
		GameInfo.Endurance = 4;
		GameInfo.Intellect = 5;
		GameInfo.Strength = 6;
		SaveInfo.SaveAllInformation();
		GameInfo.PlayerName = "";
		GameInfo.PlayerLevel = GameInfo.Stamina = GameInfo.Endurance = GameInfo.Intellect = GameInfo.Strength = 0;
		LoadInfo.LoadInformation();
		Assert.Equal("Ani", GameInfo.PlayerName);
		Assert.Equal(new[] { 2, 3, 4, 5, 6 }, new[] { GameInfo.PlayerLevel, GameInfo.Stamina, GameInfo.Endurance, GameInfo.Intellect, GameInfo.Strength });
	}

	[Fact]
	public void MenuButtonsLoadLevelsAndScaleOncePerGaze() {
		Program.Begin();
		PlayerPrefs.SetInt("level_num", 1);
		// After Skip shows the menu, looking up and then at button_02 on +x starts one scale
		// trigger, and a further second of gaze adds none.
		string output = Play("press MoreGames Skip", "look 0 1 0", "look 1 0 0", "wait 1", "tap");
		Assert.Single(output.Split('\n'), l => l == "button_02 trigger scale_button");
		Assert.Contains("no saved levels", output);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Contains("button_02 trigger scale_button", Play("look 0 1 0", "look 1 0 0"));
		PlayerPrefs.SetInt("level_num", 2);
		Play("tap");
		Assert.Equal(2, Application.loadedLevel);

		Program.Begin();
		// A tap on button_01 straight ahead loads level 1 and sets level_num back to 1.
		Play("press MoreGames Skip", "look 0 0 1", "tap");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("level_num"));
	}

	[Fact]
	public void LevelPicksThrowsBackAndOpensTheDoorForTheFormula() {
		Program.Begin();
		Play("press Player newGame", "wait 0.05");
		GameObject[] pieces = SceneManager.objects.Where(g =>(g.tag == "element" || g.tag == "falsetarr") && g.transform.parent != null).ToArray();
		Assert.Equal(5, pieces.Select(g => g.transform.parent).Distinct().Count(p => p.gameObject.name.StartsWith("Place")));

		Assert.Contains("shown Pricel", Play("tap", "wait 0.5"));
		GameObject oxygen = Find("O", true);
		Assert.Contains("Slot0 shows O", Play(Aim(oxygen), "tap"));
		Play(Aim(Find("H", true)), "tap");
		Play(Aim(Find("H", true)), "tap");
		GameObject decoy = pieces.First(g => g.tag == "falsetarr");
		Assert.DoesNotContain("shows", Play(Aim(decoy), "tap"));
		Assert.True(decoy.activeInHierarchy);
		// Tapping O's place gives O back: Slot0 empties and O stays active.
		Assert.Contains("Slot0 shows empty", Play(Aim(oxygen.transform.parent.gameObject), "tap"));
		Assert.True(oxygen.activeInHierarchy);
		Play(Aim(oxygen), "tap");
		WalkInto("Door trigger open");
		// The load comes more than 1.1 s but no more than 1.2 s after the door opens, and
		// level_num is saved as 2.
		Play("wait 1.1");
		Assert.Equal(1, Application.loadedLevel);
		Play("wait 0.1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(2, PlayerPrefs.GetInt("level_num"));

		Play("wait 0.05", "tap", "wait 0.5");
		WalkInto("shown Plane_Door");
		// Plane_Door hides more than 2.9 s but no more than 3 s after it shows.
		Assert.DoesNotContain("hidden Plane_Door", Play("wait 2.9"));
		Assert.Contains("hidden Plane_Door", Play("wait 0.1"));

		Program.Begin();
		Play("press Player newGame");
		// With every formula piece and N hidden, only C is left to hand out, and all five places
		// get a copy of it.
		SceneManager.objects.Where(g => g.tag == "element" || g.name == "N").ToList().ForEach(g => g.SetActive(false));
		Play("wait 0.05");
		Assert.Equal(5, SceneManager.objects.Count(g => g.name == "C" && g.transform.parent != null));
	}

	[Fact]
	public void MusicLoopsInOneObjectAcrossScenes() {
		Program.Begin();
		Program.Begin();
		Play("wait 0.1");
		AudioSource music = Find("Music").GetComponent<AudioSource>();
		Assert.Single(SceneManager.objects, g => g.name == "Music" && g.GetComponent<AudioSource>().isPlaying);
		Assert.True(music.loop && music.isPlaying && music.clip.name == "Chem_Music");
		string output = Play("press Music playPause", "press Music playPlay", "press Music playStop", "press Music playPlay");
		Assert.Contains("Chem_Music paused\nsound Chem_Music played\nsound Chem_Music stopped", output);
	}

	[Fact]
	public void EndSceneGoesBackToTheMenuAfterFourSeconds() {
		Program.Begin();
		// Level 4 is past the three formulas, so Build makes the TapToStart scene; it is still
		// loaded 3.9 s after the load and back at the menu within 0.15 s more.
		Application.LoadLevel(4);
		Play("wait 0.05", "wait 3.9");
		Assert.Equal(4, Application.loadedLevel);
		Play("wait 0.15");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void BuyAsksTheStoreWhichAnswersUnpaid() {
		Program.Begin();
		PlayerPrefs.SetInt("IAP_CHECK", 0);
		// Buy sits on -x; the store stub answers unpaid, the printed lines name
		// purchaseFailedEvent, and IAP_CHECK stays 0.
		Assert.Contains("purchaseFailedEvent", Play("press MoreGames Skip", "look -1 0 0", "tap"));
		Assert.Equal(0, PlayerPrefs.GetInt("IAP_CHECK"));
		Assert.Equal(0, Application.loadedLevel);
		// Raised by hand, a failure with owned sets IAP_CHECK to 1, and a success sets it and
		// loads level 3 within a frame.
		Raise("purchaseFailedEvent", "owned", 7);
		Assert.Equal(1, PlayerPrefs.GetInt("IAP_CHECK"));
		PlayerPrefs.SetInt("IAP_CHECK", 0);
		Raise("purchaseSucceededEvent", new GooglePurchase());
		Play("wait 0.05");
		Assert.Equal(1, PlayerPrefs.GetInt("IAP_CHECK"));
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void MoreGamesPanelFillsFromTheListAndPages() {
		IWebProxy direct = HttpClient.DefaultProxy;
		// HttpClient goes through the local Python server on port 8765 as its proxy, so the list
		// and icon URLs are answered locally.
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:8765");
		using Process server = Process.Start("python3", AppContext.BaseDirectory + "../../../../stubs/apps_server.py 8765");
		try {
			Item[] items = { };
			// Retries up to 50 times, reloading the menu each time, until the server answers and
			// Items appear.
			for (int i = 0; i < 50 && items.Length == 0; i++) {
				Thread.Sleep(100);
				Program.Begin();
				Play("wait 0.2");
				items = SceneManager.objects.Select(g => g.GetComponent<Item>()).Where(k => k != null).ToArray();
			}
			Assert.Equal(new[] { 6, 2 }, items.GroupBy(k => k.transform.parent).Select(p => p.Count()));
			for (int i = 0; i < 8; i++) {
				Assert.Equal("App " + (i + 1), items[i].nameText.text);
				Assert.Equal("com.example.app" + (i + 1), items[i].bundle);
				Assert.Equal("http://selbeza.example/icons/" + (i + 1) + ".png", items[i].buttonImage.texture.name);
			}
			Assert.Contains("open market://details?id=com.example.app8", Play("press Item OpenAppUrl 8"));
			ScrollRect scroll = Find("Scroll").GetComponent<ScrollRect>();
			// Next moves the scroll to x 1 and then wraps back to 0.
			Play("press MoreGames Next");
			Assert.Equal(1, scroll.normalizedPosition.x);
			Play("press MoreGames Next");
			Assert.Equal(0, scroll.normalizedPosition.x);
			Assert.Contains("hidden MoreGames\nshown Pricel_on\nshown gameMenu", Play("press MoreGames Skip"));
			Assert.True(Cardboard.SDK.VRModeEnabled && Cardboard.SDK.TapIsTrigger);
		} finally {
			server.Kill();
			HttpClient.DefaultProxy = direct;
		}
	}
}
