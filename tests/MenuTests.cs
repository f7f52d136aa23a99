/*
 * Exercises the start-up language screen, the main menu and its panels, the strength, clock and
 * first-move sliders, the customisation screen with its style, mod and store tabs, and the
 * tutorial. Input is fed to Play.Do as click, drag and key commands at fixed screen points.
 * Results are read from the lines Play.Show prints, from GUIText values found with Play.Script,
 * and from saved preferences through Play.PrefInt. Several tests go on into a game to check that a
 * menu choice reaches the board. Player.Execute returning false is taken as the run having ended,
 * which is how the tests tell a handled Quit from one blocked by an open panel.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	// One Player, Two Players, Settings, Quit, customisation, tutorial.
	const string One = "click 0.15 0.3", Two = "click 0.15 0.42", Settings = "click 0.15 0.54", Quit = "click 0.15 0.66";
	/// <summary>
	/// Screen points in the form Play.Do's commands take; Part1, Back, Forward and Pick serve both
	/// the mod tab and the store tab.
	/// </summary>
	const string CustomBtn = "click 0.15 0.82", Tutor = "click 0.92 0.08", PlayBtn = "click 0.6 0.8";
	const string ModTab = "click 0.35 0.12", StoreTab = "click 0.5 0.12", Pick = "click 0.75 0.7";
	const string Part1 = "click 0.2 0.85", Back = "click 0.6 0.5", Forward = "click 0.9 0.5";

	/// <summary>
	/// Builds a press, a drag and a release at height y, from x = from to x = to. With from equal
	/// to to it clicks one slider point: Slide(0.45f, 0.45f, 0.45f) gives "down 0.45 0.45", "drag
	/// 0.45 0.45" and "up 0.45 0.45".
	/// </summary>
	static string[] Slide(float y, float from, float to)
	{
		// InvariantCulture keeps a decimal point in the command whatever the machine's culture.
		string Y = " " + y.ToString(System.Globalization.CultureInfo.InvariantCulture);
		Func<float, string> X = x => x.ToString(System.Globalization.CultureInfo.InvariantCulture) + Y;
		return new[] { "down " + X(from), "drag " + X(to), "up " + X(to) };
	}

	/// <summary>
	/// Reads the current text of the GUIText at the given object path.
	/// </summary>
	static string Text(string path) { return Play.Script<GUIText>(path).text; }

	[Fact]
	public void StartOpensTheMenuOnceTheLanguageIsChosen()
	{
		// With OnLoadLang=0 the menu opens at once. With 1 the language screen comes first; after
		// its OK, a restart on the same data folder and settings file goes straight to the menu,
		// so the choice was saved.
		Play.Start("OnLoadLang=0");
		Assert.Contains("scene menu\n", Play.Show());
		Play.Start("OnLoadLang=1");
		Assert.Contains("scene menuLANGUAGE", Play.Show());
		Play.Do("click 0.5 0.75");
		Player.Start(Play.DataFolder, Play.SettingsFile);
		Assert.Contains("scene menu\n", Play.Show());
	}

	[Fact]
	public void PickRussianThenOkLoadsTheRussianMenu()
	{
		Play.Start();
		var loading = Play.Script<GUIText>("Loading");
		// 0.65 0.45 picks Russian, and pressing OK without releasing already enables the Loading
		// text.
		Play.Do("click 0.65 0.45", "down 0.5 0.75");
		Assert.True(loading.enabled);
		Play.Do("up 0.5 0.75", "wait 2");
		string screen = Play.Show();
		Assert.Contains("scene menu\n", screen);
		Assert.Contains("text OnePlayer/TextRUS \"ОДИН ИГРОК\"", screen);
		Assert.DoesNotContain("ONE PLAYER", screen);
		Assert.Equal(1, Play.PrefInt("Language"));
		// The One Player panel also switches to its Russian background.
		Assert.Contains("texture SPS_RUS/background ", Play.Do(One, "show"));
	}

	[Fact]
	public void PickEnglishAfterRussianLoadsTheEnglishMenu()
	{
		Play.Start("Language=1");
		// Russian is picked, then English, then OK: the last pick wins and Language is stored as
		// 0.
		Play.Do("click 0.65 0.45", "click 0.35 0.45", "click 0.5 0.75", "wait 2");
		string screen = Play.Show();
		Assert.Contains("text Quit/Text \"QUIT\"", screen);
		Assert.DoesNotContain("ВЫХОД", screen);
		Assert.Equal(0, Play.PrefInt("Language"));
	}

	[Fact]
	public void MenuShowsLabelsOneBackgroundAndASpinningModel()
	{
		Play.Start("OnLoadLang=0");
		string screen = Play.Show();
		foreach (string label in new[] { "ONE PLAYER", "TWO PLAYERS", "SETTINGS", "QUIT" }) Assert.Contains("/Text \"" + label + "\"", screen);
		// Exactly one background line is printed.
		Assert.Single(screen.Split('\n'), l => l.StartsWith("background "));
		Transform cp = Play.Script<AnimationMenu>("Desk").CP.transform;
		Quaternion before = cp.rotation;
		Play.Do("wait 5");
		// The model under Desk turns: the y component of its rotation differs after 5 frames.
		Assert.NotEqual(before.y, cp.rotation.y);
	}

	[Fact]
	public void MenuOpensOnePanelAtATime()
	{
		Play.Start("OnLoadLang=0");
		Assert.Contains("texture SPS/background ", Play.Do(One, "show"));
		// With the One Player panel open, the other menu buttons open nothing and Quit does not
		// end the run.
		string screen = Play.Do(Two, Settings, CustomBtn, Tutor, "show");
		Assert.DoesNotContain("texture NZH/background ", screen);
		Assert.DoesNotContain("texture OS ", screen);
		Assert.DoesNotContain("CustomScreen", screen);
		Assert.DoesNotContain("tutorialPanel", screen);
		Assert.True(Player.Execute(Quit, TextWriter.Null));

		// Each of the other panels opens from a fresh start; the settings panel needs one frame
		// before it is listed.
		Play.Start("OnLoadLang=0");
		Assert.Contains("texture NZH/background ", Play.Do(Two, "show"));
		Play.Start("OnLoadLang=0");
		Assert.Contains("texture OS ", Play.Do(Settings, "wait 1", "show"));
	}

	[Fact]
	public void QuitEndsTheRun()
	{
		Play.Start("OnLoadLang=0");
		// With no panel open, Quit ends the run.
		Assert.False(Player.Execute(Quit, TextWriter.Null));
	}

	[Fact]
	public void StrengthSliderSnapsToLevels()
	{
		Play.Start("OnLoadLang=0", "BotLevel=6");
		// Opening the panel stores level 3, although BotLevel was set to 6.
		Play.Do(One, "wait 1");
		Assert.Equal(3, Play.PrefInt("BotLevel"));
		// The pointer is pressed at 0.495; while dragging, the value text follows the pointer in
		// whole levels.
		Play.Do("down 0.495 0.3", "drag 0.6 0.3");
		Assert.Equal("2", Text("SPS/strength/value"));
		// Dragging past the end of the track holds the top level, 7, which is stored on release.
		Play.Do("drag 0.705 0.3", "drag 0.95 0.3", "up 0.95 0.3");
		Assert.Equal("7", Text("SPS/strength/value"));
		Assert.Equal(7, Play.PrefInt("BotLevel"));
		// A drag after the release no longer moves the slider or the stored level.
		Play.Do("drag 0.35 0.3");
		Assert.Equal(7, Play.PrefInt("BotLevel"));
	}

	[Fact]
	public void ClockSliderSnapsToMinutes()
	{
		Play.Start("OnLoadLang=0");
		// A press at 0.45 reads 5 minutes, and mid-drag the stored value is still 5. After release
		// at 0.75 the slider reads and stores 30, with the widget drawn exactly at 0.750.
		Play.Do(Two, "down 0.45 0.45");
		Assert.Equal("5", Text("NZH/clock/value"));
		Play.Do("drag 0.6 0.45");
		Assert.Equal(5, Play.PrefInt("GameTime"));
		Play.Do("drag 0.75 0.45", "up 0.75 0.45");
		Assert.Equal("30", Text("NZH/clock/value"));
		Assert.Contains("texture NZH/clock/widget - at 0.750 0.450 ", Play.Show());
		Assert.Equal(30, Play.PrefInt("GameTime"));
	}

	[Fact]
	public void FirstMoveSliderIsGreyWithoutAClock()
	{
		Play.Start("OnLoadLang=0");
		Play.Do(One);
		// With no clock set, the first-move slider shows 0 and stores 1, and its pointer text is
		// dimmed (red under 0.5).
		Play.Do(Slide(0.6f, 0.55f, 0.55f));
		Assert.Equal("0", Text("SPS/firstMove/value"));
		Assert.Equal(1, Play.PrefInt("FirstMoveTime"));
		Assert.True(Play.Script<GUIText>("SPS/firstMove/pointerText").color.r < 0.5f);
		// Clicking the clock slider at 0.45 sets a clock; the same point on the first-move slider
		// then gives 10 at full brightness.
		Play.Do(Slide(0.45f, 0.45f, 0.45f));
		Play.Do(Slide(0.6f, 0.55f, 0.55f));
		Assert.Equal("10", Text("SPS/firstMove/value"));
		Assert.Equal(10, Play.PrefInt("FirstMoveTime"));
		Assert.Equal(1f, Play.Script<GUIText>("SPS/firstMove/pointerText").color.r);
	}

	[Fact]
	public void OnePlayerPlayStartsAGameAgainstTheComputer()
	{
		Play.Start("OnLoadLang=0");
		Play.Do(One);
		// 0.705 on the strength slider gives level 5, and 0.45 on the clock slider gives 5
		// minutes; both are read back in the game.
		Play.Do(Slide(0.3f, 0.705f, 0.705f));
		Play.Do(Slide(0.45f, 0.45f, 0.45f));
		// Two frames: the level opens, then the game's first frame (the clock may tick on the next).
		Play.Do(PlayBtn, "wait 2");
		Assert.Contains("scene StandartMap\n", Play.Show());
		var game = Play.Script<Scriptings>("Script2");
		Assert.False(game.twoPlayers);
		Assert.Equal(5, game.chess_strength);
		Assert.Equal("5:0", Text("TimeWhite"));
	}

	[Fact]
	public void TwoPlayersPlayStartsAGameForTwo()
	{
		Play.Start("OnLoadLang=0", "GameType=1");
		Play.Do(Two, PlayBtn, "wait 3");
		Assert.Contains("scene StandartMap2\n", Play.Show());
		Assert.True(Play.Script<Scriptings>("Script2").twoPlayers);
		// No clock is set, so the game's clock text is empty.
		Assert.Equal("", Text("TimeWhite"));
	}

	[Fact]
	public void SettingsTabsShadowsAndOk()
	{
		Play.Start("OnLoadLang=0");
		// 0.33 0.15 opens the view tab and hides the shadows panel; 0.18 0.15 returns to it, 0.36
		// 0.34 turns shadows on and 0.5 0.25 sets texture quality 3.
		Play.Do(Settings, "click 0.33 0.15");
		string screen = Play.Show();
		Assert.Contains("texture OS/view ", screen);
		Assert.DoesNotContain("texture OS/shadows ", screen);
		Play.Do("click 0.18 0.15", "click 0.36 0.34", "click 0.5 0.25");
		Assert.Equal(1, Play.PrefInt("Shadows"));
		Assert.Equal(3, Play.PrefInt("TextureQuality"));
		Assert.Contains("texture OS/shadows changeSOnMode ", Play.Show());
		// OK closes settings, and the menu's panel buttons work again.
		Play.Do("click 0.85 0.85");
		Assert.DoesNotContain("texture OS ", Play.Show());
		Assert.Contains("texture SPS/background ", Play.Do(One, "show"));
	}

	[Fact]
	public void SettingsShowTheSavedShadows()
	{
		Play.Start("OnLoadLang=0", "Shadows=1");
		Assert.Contains("texture OS/shadows changeSOnMode ", Play.Do(Settings, "wait 1", "show"));
	}

	[Fact]
	public void CustomisationTabsSideAndOk()
	{
		Play.Start("OnLoadLang=0");
		Play.Do(CustomBtn);
		Assert.True(Play.Script<Custom>("Custom")._Custom);
		string screen = Play.Show();
		Assert.Contains("texture CustomScreen/StyleActivity/white whiteOn ", screen);
		Assert.Contains("text CustomScreen/MODActivity/", Play.Do(ModTab, "show"));
		Assert.DoesNotContain("StyleActivity", Play.Show());
		screen = Play.Do(StoreTab, "show");
		Assert.Contains("texture CustomScreen/StoreActivity/buy ", screen);
		Assert.DoesNotContain("MODActivity", screen);
		// 0.2 0.12 returns to the style tab, and 0.26 0.28 switches the side being styled to
		// Black.
		screen = Play.Do("click 0.2 0.12", "click 0.26 0.28", "show");
		Assert.Contains("texture CustomScreen/StyleActivity/black blackOn ", screen);
		Assert.False(Play.Script<Custom>("Custom")._white);
		// While customisation is open Two Players opens nothing; 0.9 0.93 closes the screen.
		Assert.DoesNotContain("texture NZH/background ", Play.Do(Two, "show"));
		Play.Do("click 0.9 0.93");
		Assert.False(Play.Script<Custom>("Custom")._Custom);
		Assert.DoesNotContain("CustomScreen", Play.Show());
	}

	[Fact]
	public void PieceColoursReachThePreviewAndTheGame()
	{
		Play.Start("OnLoadLang=0");
		Play.Do(CustomBtn);
		// Sliding the first colour slider to its left end stores RGBModelR 0, so the preview turns
		// cyan.
		Play.Do(Slide(0.38f, 0.2f, 0.05f));
		Assert.Equal(0, Play.PrefInt("RGBModelR"));
		Assert.Contains("preview colour RGBA(0.000, 1.000, 1.000, 1.000)", Play.Show());
		// Switching to Black shows Black's own preview colour, still white.
		Play.Do("click 0.26 0.28");
		Assert.Contains("preview colour RGBA(1.000, 1.000, 1.000, 1.000)", Play.Show());
		// The slider at 0.52 stores RGBModelBB 0 while RGBModelB stays at -1, and the preview
		// turns yellow.
		Play.Do(Slide(0.52f, 0.2f, 0.05f));
		Assert.Equal(0, Play.PrefInt("RGBModelBB"));
		Assert.Equal(-1, Play.PrefInt("RGBModelB"));
		Assert.Contains("preview colour RGBA(1.000, 1.000, 0.000, 1.000)", Play.Show());
		Play.Do("click 0.9 0.93", Two, PlayBtn, "wait 3");
		// In the game, White's e2 pawn is cyan and Black's e7 pawn is yellow.
		Assert.Equal(new Color(0, 1, 1, 1), Play.Script<Renderer>("piece_e2").material.color);
		Assert.Equal(new Color(1, 1, 0, 1), Play.Script<Renderer>("piece_e7").material.color);
	}

	[Fact]
	public void DraggingThePreviewTurnsIt()
	{
		Play.Start("OnLoadLang=0");
		Play.Do(CustomBtn);
		Assert.Contains("angle 0\n", Play.Show());
		Play.Do("down 0.7 0.45", "drag 0.8 0.45", "up 0.8 0.45");
		// A drag of 0.1 screen width turns the preview by 36 degrees: shown as 324 by default and
		// as 36 with Inverse=1.
		Assert.Contains("angle 324\n", Play.Show());
		Play.Start("OnLoadLang=0", "Inverse=1");
		Play.Do(CustomBtn, "down 0.7 0.45", "drag 0.8 0.45", "up 0.8 0.45");
		Assert.Contains("angle 36\n", Play.Show());
	}

	[Fact]
	public void BoardTextureReachesTheGame()
	{
		Play.Start("OnLoadLang=0");
		// This point picks the third board texture, stored as index 2; the game board then uses
		// the texture whose name ends in 003.
		Play.Do(CustomBtn, "click 0.329 0.66");
		Assert.Equal(2, Play.PrefInt("TextureMap"));
		string screen = Play.Show();
		Assert.Contains("texture CustomScreen/StyleActivity/map3 ", screen);
		Assert.DoesNotContain("StyleActivity/map1 ", screen);
		Play.Do("click 0.9 0.93", Two, PlayBtn, "wait 3");
		Assert.Equal("DifferentMapTexturePacks003", Play.Script<Renderer>("board").material.mainTexture.name);
	}

	[Fact]
	public void ModTabPicksOnlyOwnedPacks()
	{
		Play.Start("OnLoadLang=0", "models_type=2");
		// With models_type=2 but the advanced pack not owned, the tab shows DEFAULT unselected,
		// and picking it stores 0.
		Play.Do(CustomBtn, ModTab, Part1);
		Assert.Equal("DEFAULT", Text("CustomScreen/MODActivity/TEX/Name"));
		Assert.Contains("texture CustomScreen/MODActivity/buttonToSet itemOff ", Play.Show());
		Play.Do(Pick, "wait 1");
		Assert.Equal(0, Play.PrefInt("models_type"));
		Assert.Contains("texture CustomScreen/MODActivity/buttonToSet itemTurned ", Play.Show());
		// Paging forward comes back to DEFAULT, so the pick still stores 0.
		Play.Do(Forward, "wait 1", Pick);
		Assert.Equal("DEFAULT", Text("CustomScreen/MODActivity/TEX/Name"));
		Assert.Equal(0, Play.PrefInt("models_type"));
		Assert.Contains("texture CustomScreen/MODActivity/buttonToSet itemTurned ", Play.Show());
	}

	[Fact]
	public void ModTabPicksTheOwnedAdvancedPackForTheGame()
	{
		Play.Start("OnLoadLang=0", "models_advanced=1");
		// Owning the advanced pack puts ADVANCED one page after DEFAULT. Picking it stores 2, and
		// in the game the 003 model pack is active instead of 001.
		Play.Do(CustomBtn, ModTab, Part1, Forward, "wait 1");
		Assert.Equal("ADVANCED", Text("CustomScreen/MODActivity/TEX/Name"));
		Play.Do(Pick, "wait 1");
		Assert.Equal(2, Play.PrefInt("models_type"));
		Assert.Contains("texture CustomScreen/MODActivity/buttonToSet itemTurned ", Play.Show());
		Play.Do(Back, "wait 1");
		Assert.Equal("DEFAULT", Text("CustomScreen/MODActivity/TEX/Name"));
		Play.Do("click 0.9 0.93", Two, PlayBtn, "wait 3");
		var game = Play.Script<Scriptings>("Script2");
		Assert.True(game.DifferentModelPacks003.activeSelf);
		Assert.False(game.DifferentModelPacks001.activeSelf);
	}

	[Fact]
	public void ModPickOnAnEmptyOfferKeepsThePack()
	{
		Play.Start("OnLoadLang=0", "models_advanced=1", "models_type=2");
		// 0.35 0.85 leads to an offer with an empty name; picking it leaves models_type at 2.
		Play.Do(CustomBtn, ModTab, Part1, "wait 1", "click 0.35 0.85", "wait 1");
		Assert.Equal("", Text("CustomScreen/MODActivity/TEX/Name"));
		Play.Do(Pick, "wait 1");
		Assert.Equal(2, Play.PrefInt("models_type"));
	}

	[Fact]
	public void StoreOffersAndUnpaidBuyChangesNothing()
	{
		Play.Start("OnLoadLang=0");
		Play.Do(CustomBtn, StoreTab, "wait 1");
		Assert.Equal("NO ADS", Text("CustomScreen/StoreActivity/TEX/Name"));
		// One offer a category: paging past it comes back to it.
		Play.Do(Forward, "wait 1");
		Assert.Equal("NO ADS", Text("CustomScreen/StoreActivity/TEX/Name"));
		Play.Do(Pick);
		// With no paid answer from Billing, buying leaves NoAds at -1 and shows no note.
		Assert.Equal(-1, Play.PrefInt("NoAds"));
		Assert.DoesNotContain("NoteLabel", Play.Show());
		// Part1 switches the store to the pack category; paging back stays on ADVANCED.
		Play.Do(Part1, "wait 1");
		Assert.Equal("ADVANCED", Text("CustomScreen/StoreActivity/TEX/Name"));
		Play.Do(Back, "wait 1");
		Assert.Equal("ADVANCED", Text("CustomScreen/StoreActivity/TEX/Name"));
	}

	[Fact]
	public void StorePaidBuySetsTheKey()
	{
		Play.Start("OnLoadLang=0");
		// With Billing.answersPaid set, both buys succeed and store NoAds and models_advanced as
		// 1.
		Billing.answersPaid = true;
		Play.Do(CustomBtn, StoreTab, Pick, Part1, "wait 1", Pick);
		Assert.Equal(1, Play.PrefInt("NoAds"));
		Assert.Equal(1, Play.PrefInt("models_advanced"));
		Assert.DoesNotContain("NoteLabel", Play.Show());
	}

	[Fact]
	public void StoreNotesAnOwnedOfferForFiveSeconds()
	{
		Play.Start("OnLoadLang=0", "NoAds=1");
		Play.Do(CustomBtn, StoreTab, Pick, "wait 1");
		// Buying an item already owned shows the note; it is still there 46 frames later and gone
		// after 10 more.
		Assert.Contains("text CustomScreen/StoreActivity/NoteLabel \"You have already bought this item!\"", Play.Show());
		Play.Do("wait 45");
		Assert.Contains("NoteLabel", Play.Show());
		Play.Do("wait 10");
		Assert.DoesNotContain("NoteLabel", Play.Show());
	}

	[Fact]
	public void TutorialOpensClosesAndBlocksTheMenu()
	{
		Play.Start("OnLoadLang=0");
		// While the tutorial is open it swallows menu clicks: One Player opens nothing and Quit
		// does not end the run. The tutorial button then closes it.
		string screen = Play.Do(Tutor, One, "show");
		Assert.Contains("texture tutorialPanel ", screen);
		Assert.Contains("texture tutorial tutorOn", screen);
		Assert.DoesNotContain("texture SPS/background ", screen);
		Assert.True(Player.Execute(Quit, TextWriter.Null));
		screen = Play.Do(Tutor, "show");
		Assert.DoesNotContain("tutorialPanel", screen);
		Assert.Contains("texture tutorial tutorOff", screen);
		Assert.Contains("texture SPS/background ", Play.Do(One, "show"));
		Assert.DoesNotContain("tutorialPanel", Play.Do(Tutor, "show"));
	}

	[Fact]
	public void TutorialButtonPulses()
	{
		Play.Start("OnLoadLang=0");
		var alphas = new System.Collections.Generic.List<float>();
		for (int i = 0; i < 40; i++)
		{
			// Each frame's alpha is parsed from the tutorOff line; a frame with no alpha counts as
			// 1.
			var alpha = System.Text.RegularExpressions.Regex.Match(Play.Do("wait 1", "show"), "texture tutorial tutorOff alpha ([0-9.]+) ");
			alphas.Add(alpha.Success ? float.Parse(alpha.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) : 1);
		}
		// Down from 1 towards 0.2 within 2 s, then back up past 0.5.
		Assert.True(alphas[0] > 0.85f);
		// Take(20) covers frames 1 to 20 and Skip(20).Take(10) covers frames 21 to 30; frames 31
		// to 40 are collected but not checked.
		Assert.InRange(alphas.Take(20).Min(), 0.2f, 0.3f);
		Assert.True(alphas.Skip(20).Take(10).Max() > 0.5f);
	}
}
