using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene at a time, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the program as a user does: from its start, with the example's commands, reading the
/// screen it prints.
/// </summary>
public static class Play
{
	public static string DataFolder;
	public static string SettingsFile;

	/// <summary>Starts the program with a new data folder and a settings file holding the given
	/// "key=value" lines.</summary>
	public static void Start(params string[] settings)
	{
		string dir = Path.Combine(Path.GetTempPath(), "chess3d-test-" + Guid.NewGuid().ToString("N"));
		DataFolder = Path.Combine(dir, "saves");
		SettingsFile = Path.Combine(dir, "settings.txt");
		Directory.CreateDirectory(dir);
		File.WriteAllLines(SettingsFile, settings);
		Billing.answersPaid = false;
		Player.Start(DataFolder, SettingsFile);
	}

	/// <summary>From the program's start, a game for two or against the computer, running the
	/// commands on the menu's panel before play.</summary>
	public static void TwoPlayers(params string[] panel) { Game("click 0.15 0.42", panel); }

	public static void OnePlayer(params string[] panel) { Game("click 0.15 0.3", panel); }

	static void Game(string button, string[] panel)
	{
		Start("OnLoadLang=0");
		Do(button);
		Do(panel);
		Do("click 0.6 0.8", "wait 3");
	}

	/// <summary>Runs the commands, one a line; returns what "show" printed.</summary>
	public static string Do(params string[] commands)
	{
		var output = new StringWriter();
		foreach (string command in commands) Player.Execute(command, output);
		return output.ToString();
	}

	public static string Show() { return Do("show"); }

	/// <summary>The eight ranks of the board as the screen shows them, rank 8 first.</summary>
	public static string Board()
	{
		var ranks = new List<string>();
		foreach (string line in Show().Split('\n'))
			if (line.Length == 10 && char.IsDigit(line[0]) && line[1] == ' ') ranks.Add(line.Substring(2));
		return string.Join("/", ranks);
	}

	/// <summary>The centre of a square in screen fractions, with White at the near edge.</summary>
	public static string Square(string square)
	{
		float x = 0.5f + (square[0] - 'a' - 3.5f) / 16, y = 0.5f - (square[1] - '1' - 3.5f) / 10;
		return x.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + y.ToString(System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>Clicks the piece, then its target.</summary>
	public static void Move(string from, string to)
	{
		Do("click " + Square(from), "click " + Square(to), "wait 12");
	}

	/// <summary>What the action writes to standard error.</summary>
	public static string ErrorsOf(Action action)
	{
		TextWriter old = Console.Error;
		var captured = new StringWriter();
		Console.SetError(captured);
		try { action(); }
		finally { Console.SetError(old); }
		return captured.ToString();
	}

	public static int PrefInt(string key) { return PlayerPrefs.GetInt(key, -1); }

	public static T Script<T>(string objectName) where T : Component { return GameObject.Find(objectName).GetComponent<T>(); }
}
