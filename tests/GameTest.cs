using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the game from the example's scenes in a data folder of its own and drives it with the
/// example's commands. A test fails when a script threw on the way.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected readonly string Data = Path.Combine(Path.GetTempPath(), "runner-tests", Guid.NewGuid().ToString("N"));
	protected Session Game;

	protected void Launch(params string[] commands)
	{
		Host.Out = TextWriter.Null;
		Game = Session.Start(Data);
		Run(commands);
	}

	protected void Run(params string[] commands)
	{
		foreach (string command in commands) Game.Run(command);
	}

	/// <summary>To the main menu, past the tutorials, and Play: the run starts.</summary>
	protected void StartRun(params string[] before)
	{
		Launch(before);
		Run("wait 3");
		GameManager.Instance.SetTutorialsShownCount(3);
		Run("click MainUI OnClick_PlayButton");
	}

	/// <summary>Marks mission sets 0 to count-1 complete, as saved, and reloads them.</summary>
	protected static void CompleteMissionSets(int count)
	{
		for (int i = 0; i < count; i++)
			foreach (string m in new[] { "A", "B", "C" }) PlayerPrefs.SetInt("MC_" + i + "_" + m, 1);
		Mgr_Missions.Instance.ReloadMissionSets();
	}

	protected static bool Printed(string text) { return Host.Lines.Any(l => l.Contains(text)); }
	protected static int Pref(string key) { return PlayerPrefs.GetInt(key, 0); }
	protected static bool OnScreen(string control) { return Session.OnScreen().Any(c => c.StartsWith(control)); }
	protected static Transform Runner { get { return Player_Controller.Instance.transform; } }

	protected static List<T> Active<T>() where T : Component
	{
		return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToList();
	}

	/// <summary>Puts the object just ahead of the runner, in its lane at its own height, so the runner runs into it.</summary>
	protected static void AheadOfRunner(Component item)
	{
		item.transform.position = new Vector3(Runner.position.x, item.transform.position.y, Runner.position.z + 2f);
	}

	public void Dispose()
	{
		PhoneServices.Billing.AnswersPaid = false;
		if (Directory.Exists(Data)) Directory.Delete(Data, true);
		Assert.Empty(Host.Errors);
	}
}
