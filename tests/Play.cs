using System;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the example host's commands on fresh saved settings and static state, and fails a test whose
/// scripts threw.
/// </summary>
public abstract class Play : IDisposable
{
	readonly StringWriter output = new StringWriter(), errors = new StringWriter();
	readonly Host host;

	protected Play()
	{
		PlayerPrefs.DeleteAll();
		AppLevelData.Game_Mode = AppLevelData.GameMode.CAREER;
		AppLevelData.DayNight_Mode = AppLevelData.DayNightMode.DAY;
		AppLevelData.SelectedLevelInd = 1;
		AppLevelData.SelectedVehicleInd = 0;
		GamePlayGUI.gameState = GameState.PLAY;
		Time.timeScale = 1;
		Input.axes.Clear();
		Input.acceleration = Vector3.zero;
		foreach (string button in new[] { "Jump", "Fire2" })
			Input.SetButton(button, false, false);
		Console.SetError(errors);
		host = new Host(output);
	}

	/// <summary>Runs the commands and returns what the host printed.</summary>
	protected string Run(params string[] lines)
	{
		output.GetStringBuilder().Clear();
		foreach (string line in lines)
			host.Run(line);
		return output.ToString();
	}

	/// <summary>Loads a gameplay level and dismisses the help screen.</summary>
	protected void Start(int level, params string[] settings)
	{
		Run(settings);
		Run($"load {level}", "frames 1", "click HelpScreen", "frames 1");
	}

	protected static GameObject Obj(string name) => GameObject.Find(name) ?? EngineLoop.SceneObjects.First(o => o.name == name);
	protected static T Get<T>(string name) where T : Component => Obj(name).GetComponent<T>();
	protected static PlayerCarScript Car => GameObject.FindWithTag("Player").GetComponent<PlayerCarScript>();

	public void Dispose()
	{
		Console.SetError(new StreamWriter(Console.OpenStandardError()) { AutoFlush = true });
		Assert.Equal("", errors.ToString());
	}
}
