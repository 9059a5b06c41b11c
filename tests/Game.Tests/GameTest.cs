using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh: its own save folder (and so its own backend), a cleared engine,
/// the game's statics as at a first start, a seeded random, and the scenes the player builds.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string folder = Path.Combine(Path.GetTempPath(), "carchase-tests", Guid.NewGuid().ToString("N"));
	readonly TextWriter stdout = Console.Out;
	protected readonly StringWriter log = new StringWriter();

	protected GameTest()
	{
		PlayerPrefs.FilePath = Path.Combine(folder, "PlayerPrefs.json");
		PlayerPrefs.DeleteAll();
		Console.SetOut(log);
		NewProcess();
	}

	/// <summary>As a new start of the program: the engine and the game's statics reset, the save kept.</summary>
	protected static void NewProcess()
	{
		PlayerLoop.Reset();
		GameData.userData = null;
		GameData.isLoad = false;
		GameSparksManager.isLoadDataUser = false;
		GameSparksManager.isNewUser = false;
		GameSparksManager.rank_world = GameSparksManager.rank_last = -1;
		GameSparksManager.GetRank_CallBack = null;
		typeof(GameSparksManager).GetField("countScorePosted", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		LogicGame.multiplyFactor = 1;
		LogicGame.totalScore = LogicGame.timePlay = 0;
		LogicGame.count_prop = LogicGame.count_car = LogicGame.count_police = LogicGame.checkpoint = 0;
		LogicGame.isOfferOneMoreLife = false;
		Time.timeScale = 1f;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		UnityEngine.Random.InitState(7);
		Host.RegisterAll();
	}

	public void Dispose()
	{
		Console.SetOut(stdout);
		PlayerLoop.Reset();
		try { Directory.Delete(folder, true); } catch (IOException) { }
	}

	protected static void Do(params string[] lines)
	{
		foreach (string line in lines)
		{
			Host.Execute(line);
		}
	}

	protected static void Load(string scene)
	{
		SceneManager.LoadScene(scene);
		PlayerLoop.Frame();
	}

	/// <summary>What the player's `show` prints now.</summary>
	protected string Screen()
	{
		int from = log.GetStringBuilder().Length;
		Host.Execute("show");
		return log.ToString().Substring(from);
	}

	/// <summary>Taps the row's claim button, counted among the shown ones as `show` prints them.</summary>
	protected void Claim(UI_Challenge_Item row)
	{
		string screen = Screen();
		Do("tap btn_claim " + screen.Substring(0, screen.IndexOf("text: " + row.txt_des.text)).Split("button: btn_claim").Length);
	}

	protected static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	protected static CarUserControl MainCar => SingletonMono<MapControl>.Instance.mainChar;

	/// <summary>A first run up to the main menu: sign-in, a good name, the opening fades in.</summary>
	protected void ToMenu(string name = "Driver")
	{
		Load("Scene_Play");
		Do("wait 1", "type " + name, "tap btn_continue", "wait 4");
	}

	/// <summary>From the menu into a run, past the start fade and the tutorial.</summary>
	protected void ToPlay()
	{
		ToMenu();
		Do("tap btn_play", "wait 3");
	}
}
