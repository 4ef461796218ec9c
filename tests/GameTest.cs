using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the player's own scenes and commands, with PlayerPrefs in a temporary file.</summary>
public abstract class GameTest : IDisposable
{
	readonly string m_Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

	protected GameTest()
	{
		Engine.Echo = false;
		PlayerPrefs.path = m_Prefs;
		Environment.SetEnvironmentVariable("DAILY_TIME_URL", null);
		IABAndroid.AnswerPaid = false;
		UnityEngine.Random.seed = 7;
	}

	public void Dispose()
	{
		Engine.Reset();
		IABAndroid.AnswerPaid = false;
		File.Delete(m_Prefs);
	}

	protected static GameRunningData Data { get { return GameRunningData.m_pIns; } }

	/// <summary>Starts the player at that scene and runs its first frames.</summary>
	protected static void Start(string scene)
	{
		Player.Start(scene);
		Player.Frames(2);
	}

	/// <summary>Runs the commands and returns what they printed; no script may fail on the way.</summary>
	protected static string Run(params string[] commands)
	{
		int from = Engine.Output.Count;
		foreach (string c in commands) Player.Command(c);
		string output = string.Join("\n", Engine.Output.Skip(from));
		Assert.DoesNotContain("error:", output);
		return output;
	}

	protected static string Shown(string objectName)
	{
		string line = Run("show").Split('\n').FirstOrDefault(l => l.StartsWith(objectName + ": "));
		return line == null ? null : line.Substring(objectName.Length + 2);
	}

	protected static T Get<T>(string objectName) where T : Component
	{
		return Engine.Objects.First(o => o.name == objectName).GetComponent<T>();
	}
}
