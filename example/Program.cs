using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The program's start: does Unity's part for the game's scripts. It loads the scene "start",
/// feeds the frames the commands typed on standard input, one a line, and prints the screen as
/// text on "show".
/// </summary>
public static class Player
{
	public static void Main(string[] args)
	{
		string home = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "chess3d");
		string data = Path.Combine(home, "saves"), settings = Path.Combine(home, "settings.txt");
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			if (args[i] == "--data") data = args[i + 1];
			else if (args[i] == "--settings") settings = args[i + 1];
		}
		Start(data, settings);
		string line;
		while ((line = Console.In.ReadLine()) != null && Execute(line, Console.Out)) { }
	}

	/// <summary>Points the saved games at dataFolder and the settings at settingsFile, then opens
	/// the scene "start", which routes to the language picker or the menu.</summary>
	public static void Start(string dataFolder, string settingsFile)
	{
		Directory.CreateDirectory(dataFolder);
		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(settingsFile)));
		Application.persistentDataPath = dataFolder;
		PlayerPrefs.path = settingsFile;
		Scenes.Register();
		Engine.Reset();
		Engine.LoadScene("start");
		Engine.Frame();
		Engine.Frame();
	}

	/// <summary>Runs one command; false once the run is to end.</summary>
	public static bool Execute(string line, TextWriter output)
	{
		string[] words = line.Trim().Split(' ');
		switch (words[0])
		{
			case "click":
				Engine.Frame(Mouse(EventType.MouseDown, words));
				Engine.Frame(Mouse(EventType.MouseUp, words));
				break;
			case "down": Engine.Frame(Mouse(EventType.MouseDown, words)); break;
			case "drag": Engine.Frame(Mouse(EventType.MouseDrag, words)); break;
			case "up": Engine.Frame(Mouse(EventType.MouseUp, words)); break;
			case "key":
				Engine.Frame(new Event { type = EventType.KeyDown, keyCode = (KeyCode)Enum.Parse(typeof(KeyCode), words[1]), mousePosition = new Vector2(Input.mousePosition.x, UnityEngine.Screen.height - Input.mousePosition.y) });
				break;
			case "type":
				Input.Type(line.Trim().Substring(4).Trim());
				Engine.Frame();
				break;
			case "wait":
				for (int i = int.Parse(words[1]); i > 0 && !Engine.quit; i--) Engine.Frame();
				break;
			case "show": output.Write(ScreenText()); break;
			case "quit": return false;
			case "": break;
			default: output.WriteLine("unknown command: " + line); break;
		}
		return !Engine.quit;
	}

	/// <summary>A press, drag or release at X Y, in screen fractions from the top left.</summary>
	static Event Mouse(EventType type, string[] words)
	{
		float x = float.Parse(words[1], CultureInfo.InvariantCulture), y = float.Parse(words[2], CultureInfo.InvariantCulture);
		return new Event { type = type, mousePosition = new Vector2(x * UnityEngine.Screen.width, y * UnityEngine.Screen.height) };
	}

	/// <summary>The screen as text: the scene, each visible GUITexture and GUIText, in the menu the
	/// preview model, in a game the board read from the visible pieces.</summary>
	public static string ScreenText()
	{
		var s = new StringBuilder("scene " + Engine.loadedLevel + "\n");
		foreach (GameObject go in Engine.Objects)
		{
			if (!go.activeInHierarchy) continue;
			var tex = go.GetComponent<GUITexture>();
			Vector3 p = go.transform.position, size = go.transform.localScale;
			if (tex != null && tex.enabled && tex.color.a > 0)
				s.Append(Format("texture {0} {1}{2} at {3:0.000} {4:0.000} size {5:0.000} {6:0.000}\n", PathOf(go), tex.texture == null ? "-" : tex.texture.name,
					tex.color.a < 1 ? Format(" alpha {0:0.00}", tex.color.a) : "", p.x, 1 - p.y, size.x, size.y));
			var text = go.GetComponent<GUIText>();
			if (text != null && text.enabled && text.text.Length > 0)
				s.Append("text " + PathOf(go) + " \"" + text.text.Replace("\n", "\\n") + "\"\n");
		}
		for (int i = 0; i < 5; i++)
			if (GameObject.Find("Desk") != null && GameObject.Find(i.ToString()).GetComponent<Renderer>().enabled) s.Append("background " + i + "\n");
		GameObject model = GameObject.Find("cameraModel");
		if (model != null)
			s.Append(Format("preview colour {0} angle {1:0}\n", model.GetComponent<Renderer>().material.color, Yaw(GameObject.Find("ShowCamera").transform.rotation)));
		if (GameObject.Find("Script2") != null)
			for (int rank = 8; rank >= 1; rank--)
			{
				s.Append(rank + " ");
				for (char file = 'a'; file <= 'h'; file++) s.Append(PieceAt(file.ToString() + rank));
				s.Append("\n");
			}
		return s.ToString();
	}

	/// <summary>The visible piece object named after the square: K Q R B N P for White, lower case
	/// for Black, "." for none.</summary>
	static string PieceAt(string square)
	{
		GameObject piece = GameObject.Find("piece_" + square);
		if (piece == null) return ".";
		var die = piece.GetComponent<pieceDie>();
		bool shown = piece.GetComponent<Renderer>().enabled || piece.transform.Find("model2D").GetComponent<Renderer>().enabled;
		if (die == null || !shown) return ".";
		string letter = die.figureType == "pawn" ? "p" : die.figureType == "king" ? "k" : die.figureType.IndexOf("knight") >= 0 ? "n" : die.figureType.Substring(0, 1);
		return die.ColorWhite ? letter.ToUpperInvariant() : letter;
	}

	/// <summary>The angle, 0 to 360 degrees, that a rotation turns about the vertical axis.</summary>
	static double Yaw(Quaternion q)
	{
		double d = Math.Atan2(2 * (q.w * q.y + q.x * q.z), 1 - 2 * (q.x * q.x + q.y * q.y)) * 180 / Math.PI;
		return d < 0 ? d + 360 : d;
	}

	static string PathOf(GameObject go)
	{
		return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
	}

	static string Format(string format, params object[] args) { return string.Format(CultureInfo.InvariantCulture, format, args); }
}
