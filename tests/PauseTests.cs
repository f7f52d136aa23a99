/*
 * Covers the in-game pause screen: settings applied to the running scene, pausing by button and by
 * Escape, new game, and the notation view. It also covers saving under a typed name, the load list
 * with deleting and scrolling, failed loads, clocks restored by a load, and the interstitial
 * request on returning to the menu. The tests open the pause screen with the click at 0.08 0.07
 * and then work its dialogs through screen points given to Play.Do. Saves land in Play.DataFolder,
 * so the tests also read, write and delete files there directly to set up or check the load list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

public class PauseTests
{
	const string StartBoard = "rnbqkbnr/pppppppp/......../......../......../......../PPPPPPPP/RNBQKBNR";
	const string AfterE4 = "rnbqkbnr/pppppppp/......../......../....P.../......../PPPP.PPP/RNBQKBNR";

	static Scriptings Game() { return Play.Script<Scriptings>("Script2"); }

	/// <summary>From the game: pause menu, save, the name, OK, the success dialog's OK, close.</summary>
	static void SaveAs(string name)
	{
		// The name is sent as one "type" command. 0.4 0.65 confirms the save, 0.5 0.6 dismisses
		// the success dialog, and the last click closes the pause screen so the game takes moves
		// again.
		Play.Do("click 0.08 0.07", "click 0.85 0.55", "wait 1", "type " + name, "click 0.4 0.65", "wait 1", "click 0.5 0.6", "click 0.08 0.07");
	}

	/// <summary>From the game: pause menu and the load dialog with its list.</summary>
	static void OpenLoad() { Play.Do("click 0.08 0.07", "click 0.85 0.4", "wait 2"); }

	/// <summary>The screen y of the load dialog's visible row i.</summary>
	static string Y(int i) { return (0.165 + 0.08 * i).ToString(CultureInfo.InvariantCulture); }

	/// <summary>The names on the visible rows of the load dialog, top first.</summary>
	static List<string> Rows()
	{
		var rows = new List<string>();
		// Each row's name is the quoted text of a GUI/Load/ line, taken from the first quote with
		// the quotes trimmed off.
		foreach (string line in Play.Show().Split('\n'))
			if (line.StartsWith("text GUI/Load/")) rows.Add(line.Substring(line.IndexOf('"')).Trim('"'));
		return rows;
	}

	/// <summary>
	/// Reads a clock's text directly, e.g. "15:0".
	/// </summary>
	static string Clock(string label) { return GameObject.Find(label).GetComponent<GUIText>().text; }

	[Fact]
	public void SettingsFromThePauseMenuActAtOnce()
	{
		Play.TwoPlayers();
		Play.Do("click 0.08 0.07", "click 0.15 0.65");
		Assert.Contains("texture OS ", Play.Show());
		var light = GameObject.Find("Directional light").GetComponent<Light>();
		var map = GameObject.Find("Map").GetComponent<Renderer>();
		var camera = GameObject.Find("Main Camera").GetComponent<Camera>();
		GameObject e2 = GameObject.Find("piece_e2");
		// On the shadows tab, 0.36 0.34 makes shadows soft and 0.5 0.34 turns them off; 0.49 0.53
		// and 0.38 0.54 switch the map renderer on and off.
		Play.Do("click 0.36 0.34");
		Assert.Equal(LightShadows.Soft, light.shadows);
		Play.Do("click 0.5 0.34");
		Assert.Equal(LightShadows.None, light.shadows);
		Play.Do("click 0.49 0.53");
		Assert.True(map.enabled);
		Play.Do("click 0.38 0.54");
		Assert.False(map.enabled);

		// On the view tab, 0.43 0.25 switches to the 2D models with the DP panel present and
		// leaves the position untouched. 0.6 0.25 gives an orthographic camera with the 3D models
		// back and no DP, and 0.35 0.25 returns to perspective.
		Play.Do("click 0.33 0.15", "click 0.43 0.25");
		Assert.True(e2.transform.Find("model2D").GetComponent<Renderer>().enabled);
		Assert.False(e2.GetComponent<Renderer>().enabled);
		Assert.NotNull(GameObject.Find("DP"));
		Assert.Equal(StartBoard, Play.Board());
		Play.Do("click 0.6 0.25");
		Assert.True(camera.orthographic);
		Assert.True(e2.GetComponent<Renderer>().enabled);
		Assert.False(e2.transform.Find("model2D").GetComponent<Renderer>().enabled);
		Assert.Null(GameObject.Find("DP"));
		Play.Do("click 0.35 0.25");
		Assert.False(camera.orthographic);
		// 0.5 0.44 and 0.63 0.44 turn allowInverse on and off.
		Play.Do("click 0.5 0.44");
		Assert.True(Game().allowInverse);
		Play.Do("click 0.63 0.44");
		Assert.False(Game().allowInverse);

		// OK returns to the pause screen, not to the game.
		Play.Do("click 0.85 0.85");
		string screen = Play.Show();
		Assert.DoesNotContain("texture OS ", screen);
		Assert.Contains("texture PS ", screen);
	}

	[Fact]
	public void PauseMenuByButtonAndEscapeHoldsTheBoardAndNewGameResetsIt()
	{
		Play.TwoPlayers();
		Play.Move("e2", "e4");
		Play.Do("click 0.08 0.07");
		Assert.Contains("texture PS ", Play.Show());
		// While paused, a move is ignored.
		Play.Move("e7", "e5");
		Assert.Equal(AfterE4, Play.Board());
		Play.Do("click 0.08 0.07");
		Assert.DoesNotContain("texture PS ", Play.Show());
		Play.Do("key Escape");
		Assert.Contains("texture PS ", Play.Show());
		Play.Do("key Escape");
		Assert.DoesNotContain("texture PS ", Play.Show());

		// 0.15 0.42 on the pause screen starts a new game, closing the pause screen and resetting
		// the board.
		Play.Do("key Escape", "click 0.15 0.42", "wait 2");
		Assert.DoesNotContain("texture PS ", Play.Show());
		Assert.Equal(StartBoard, Play.Board());
		Play.Move("d2", "d4");
		Assert.Equal("rnbqkbnr/pppppppp/......../......../...P..../......../PPP.PPPP/RNBQKBNR", Play.Board());
	}

	/// <summary>The lines of the notation view, trimmed; null when it is not shown.</summary>
	static string[] Notation()
	{
		string screen = Play.Show();
		int at = screen.IndexOf("text NT/Text \"");
		if (at < 0) return null;
		// 14 is the length of the prefix text NT/Text plus its opening quote. The view's lines are
		// split on the two characters backslash and n as they appear in the printed text.
		at += 14;
		string[] lines = screen.Substring(at, screen.IndexOf('"', at) - at).Split(new[] { "\\n" }, StringSplitOptions.RemoveEmptyEntries);
		return Array.ConvertAll(lines, l => l.Trim());
	}

	[Fact]
	public void NotationShowsTheLastElevenMovesAndLeavingRestores()
	{
		Play.TwoPlayers();
		var camera = GameObject.Find("Main Camera").GetComponent<Camera>();
		float size = camera.orthographicSize;
		// Each pass plays both knights out and back, which is two full moves, so six passes make
		// 12 moves.
		for (int i = 0; i < 6; i++)
		{
			Play.Move("g1", "f3");
			Play.Move("g8", "f6");
			if (i == 0)
			{
				// 0.15 0.54 on the pause screen toggles the notation view; opening it closes the
				// pause screen and makes the camera orthographic.
				Play.Do("click 0.08 0.07", "click 0.15 0.54", "wait 1");
				Assert.DoesNotContain("texture PS ", Play.Show());
				Assert.Equal(new[] { "1. Nf3 Nf6" }, Notation());
				Assert.True(camera.orthographic);
				// Leaving restores the perspective camera, its orthographic size, the pivot at x 0
				// and the 3D models.
				Play.Do("click 0.08 0.07", "click 0.15 0.54", "wait 1");
				Assert.Null(Notation());
				Assert.False(camera.orthographic);
				Assert.Equal(size, camera.orthographicSize);
				Assert.Equal(0f, GameObject.Find("CameraPivot").transform.position.x);
				Assert.True(GameObject.Find("piece_e2").GetComponent<Renderer>().enabled);
			}
			Play.Move("f3", "g1");
			Play.Move("f6", "g8");
		}
		Play.Do("click 0.08 0.07", "click 0.15 0.54", "wait 1");
		var expected = new List<string>();
		// Only the last eleven moves are shown, numbers 2 to 12: odd ones are Nf3 Nf6 and even
		// ones Ng1 Ng8.
		for (int n = 2; n <= 12; n++) expected.Add(n + (n % 2 == 1 ? ". Nf3 Nf6" : ". Ng1 Ng8"));
		Assert.Equal(expected, Notation());
	}

	[Fact]
	public void SaveUnderATypedNameOrCancel()
	{
		Play.TwoPlayers();
		Play.Move("e2", "e4");
		Play.Do("click 0.08 0.07", "click 0.85 0.55", "wait 1");
		Assert.Contains("texture GUI/Save ", Play.Show());
		// The file is named exactly as typed and written in the data folder.
		Play.Do("type first", "click 0.4 0.65", "wait 1");
		Assert.True(File.Exists(Path.Combine(Play.DataFolder, "first")));
		string screen = Play.Show();
		Assert.Contains("texture GUI/Success ", screen);
		Assert.DoesNotContain("texture GUI/Save ", screen);
		Play.Do("click 0.5 0.6");
		Assert.DoesNotContain("texture GUI/", Play.Show());

		// 0.6 0.65 cancels: no second file is written and blockToChoose ends false.
		Play.Do("click 0.85 0.55", "wait 1", "type second", "click 0.6 0.65", "wait 1");
		Assert.DoesNotContain("texture GUI/", Play.Show());
		Assert.Single(Directory.GetFiles(Play.DataFolder));
		Assert.False(Game().blockToChoose);
	}

	[Fact]
	public void LoadShowsTheSavedPosition()
	{
		Play.TwoPlayers();
		Play.Move("e2", "e4");
		SaveAs("opening");
		// A new game resets the board before the load.
		Play.Do("click 0.08 0.07", "click 0.15 0.42", "wait 2");
		Assert.Equal(StartBoard, Play.Board());

		OpenLoad();
		Assert.Equal(new List<string> { "opening" }, Rows());
		// Row 0 is selected, then 0.4 0.9 loads it.
		Play.Do("click 0.5 " + Y(0), "click 0.4 0.9", "wait 2");
		Assert.Contains("texture GUI/Success ", Play.Show());
		Assert.Equal(AfterE4, Play.Board());
		// The loaded game carries on with Black to move.
		Play.Do("click 0.5 0.6", "click 0.08 0.07");
		Play.Move("e7", "e5");
		Assert.Equal("rnbqkbnr/pppp.ppp/......../....p.../....P.../......../PPPP.PPP/RNBQKBNR", Play.Board());
	}

	[Fact]
	public void LoadListDeletesARowAndCancelCloses()
	{
		Play.TwoPlayers();
		SaveAs("one");
		SaveAs("two");
		OpenLoad();
		List<string> rows = Rows();
		Assert.Equal(2, rows.Count);
		// 0.764 on a row is its delete button: the file is removed and the list shrinks to the
		// other row.
		Play.Do("click 0.764 " + Y(0), "wait 1");
		Assert.False(File.Exists(Path.Combine(Play.DataFolder, rows[0])));
		Assert.Equal(new List<string> { rows[1] }, Rows());

		// 0.6 0.9 cancels, closing the dialog and leaving the remaining file in place.
		Play.Do("click 0.6 0.9", "wait 1");
		Assert.DoesNotContain("texture GUI/", Play.Show());
		Assert.True(File.Exists(Path.Combine(Play.DataFolder, rows[1])));
		Assert.False(Game().blockToChoose);
	}

	[Fact]
	public void LongLoadListScrollsToItsLastFile()
	{
		Play.TwoPlayers();
		Play.Move("e2", "e4");
		SaveAs("game");
		// The real save's text is kept and its file removed. Ten dummy files are then written, and
		// the save is copied over files[9], the last name in DirectoryInfo order, which the
		// assertions also require as the dialog's order.
		string saved = File.ReadAllText(Path.Combine(Play.DataFolder, "game"));
		File.Delete(Path.Combine(Play.DataFolder, "game"));
		Play.Do("click 0.08 0.07", "click 0.15 0.42", "wait 2");
		for (int i = 0; i < 10; i++) File.WriteAllText(Path.Combine(Play.DataFolder, "game" + i), "x");
		var files = new List<string>(Array.ConvertAll(new DirectoryInfo(Play.DataFolder).GetFiles(), f => f.Name));
		File.WriteAllText(Path.Combine(Play.DataFolder, files[9]), saved);

		OpenLoad();
		// Eight rows are visible; dragging the list up scrolls it by two, so row 7 then shows
		// files[9].
		Assert.Equal(files.GetRange(0, 8), Rows());
		Play.Do("down 0.5 0.7", "drag 0.5 0.7", "drag 0.5 0.35", "drag 0.5 0.23", "drag 0.5 0.175", "up 0.5 0.175");
		Assert.Equal(files.GetRange(2, 8), Rows());
		Play.Do("click 0.5 " + Y(7), "click 0.4 0.9", "wait 2");
		Assert.Contains("texture GUI/Success ", Play.Show());
		Assert.Equal(AfterE4, Play.Board());
	}

	[Fact]
	public void FailedLoadsShowTheFailureDialogAndTheComputerStillPlays()
	{
		Play.Start("OnLoadLang=0");
		Play.Do("click 0.15 0.3", "click 0.6 0.8", "wait 3");
		OpenLoad();
		// Loading with no row selected fails.
		Play.Do("click 0.4 0.9", "wait 1");
		Assert.Contains("texture GUI/Failure ", Play.Show());
		Play.Do("click 0.5 0.6");
		Assert.DoesNotContain("texture GUI/", Play.Show());

		// A file that is not a game fails as well.
		File.WriteAllText(Path.Combine(Play.DataFolder, "notes.txt"), "not a game");
		Play.Do("click 0.85 0.4", "wait 2", "click 0.4 0.9", "wait 1");
		Assert.Contains("texture GUI/Failure ", Play.Show());
		Play.Do("click 0.5 0.6");

		// A save cut short (after 1.e4 of a game for two, Black to move) fails after its history
		// and side were read; the game keeps its own.
		File.WriteAllText(Path.Combine(Play.DataFolder, "notes.txt"), "8822221122[2]88882222222222221111[4]e2e4110");
		Play.Do("click 0.85 0.4", "wait 2", "click 0.4 0.9", "wait 1");
		Assert.Contains("texture GUI/Failure ", Play.Show());
		// After the failed load, the board, the side to move and maxPawnsW are still those of the
		// running game, and the computer still answers e2e4.
		Play.Do("click 0.5 0.6", "click 0.08 0.07");
		Assert.Equal(StartBoard, Play.Board());
		Assert.Equal(1, Game().C0.c0_sidemoves);
		Assert.Equal("8", Game().maxPawnsW);
		Play.Move("e2", "e4");
		Play.Do("wait 40");
		Assert.NotEqual(AfterE4, Play.Board());
		Assert.Equal(1, Game().C0.c0_sidemoves);
	}

	[Fact]
	public void LoadedGameShowsTheClocksItHad()
	{
		// Dragging the clock slider from 0.6 to 0.65 gives 15 minutes.
		Play.TwoPlayers("down 0.6 0.45", "drag 0.65 0.45", "up 0.65 0.45");
		Assert.Equal("15:0", Clock("TimeWhite"));
		// After 35 frames White is down to 14 minutes; the seconds at save time are kept to
		// compare after the load.
		Play.Do("wait 35", "click 0.08 0.07", "click 0.85 0.55", "wait 1", "type clock", "click 0.4 0.65");
		int seconds = Game().timeSecondsW;
		Assert.Equal(14, Game().timeMinutesW);
		// The new game resets White to 15 minutes.
		Play.Do("wait 1", "click 0.5 0.6", "click 0.15 0.42", "wait 2");
		Assert.Equal(15, Game().timeMinutesW);

		OpenLoad();
		Play.Do("click 0.5 " + Y(0), "click 0.4 0.9", "wait 2", "click 0.5 0.6", "click 0.08 0.07");
		Assert.Equal(14, Game().timeMinutesW);
		Assert.Equal(seconds, Game().timeSecondsW);
		Assert.Equal(15, Game().timeMinutesB);
		// During the 25 frames after the load, White's clock still reads 14 minutes and Black's is
		// unchanged.
		Play.Do("wait 25");
		Assert.StartsWith("14:", Clock("TimeWhite"));
		Assert.Equal("15:0", Clock("TimeBlack"));
	}

	[Fact]
	public void MainMenuRequestsAnInterstitialUnlessNoAds()
	{
		Play.TwoPlayers();
		// 0.2 0.77 on the pause screen returns to the menu and requests an interstitial; with
		// NoAds=1 no request is made.
		string errors = Play.ErrorsOf(() => Play.Do("click 0.08 0.07", "click 0.2 0.77", "wait 2"));
		Assert.Contains("ads: interstitial requested", errors);
		Assert.StartsWith("scene menu\n", Play.Show());

		Play.Start("OnLoadLang=0", "NoAds=1");
		Play.Do("click 0.15 0.42", "click 0.6 0.8", "wait 3");
		errors = Play.ErrorsOf(() => Play.Do("click 0.08 0.07", "click 0.2 0.77", "wait 2"));
		Assert.DoesNotContain("ads: interstitial requested", errors);
		Assert.StartsWith("scene menu\n", Play.Show());
	}
}
