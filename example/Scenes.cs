using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The game's scenes, built in code with the objects, names, hierarchy, components and references
/// that the scripts look up (Unity loads them from its scene files). Buttons are placed in screen
/// fractions from the top left; missing art is a blank placeholder named after its field.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("start", () => Add<ChangeLevel>(Obj("ChangeLevel", null)).change = 0);
		Engine.RegisterScene("menuLANGUAGE", Language);
		Engine.RegisterScene("menu", Menu);
		Engine.RegisterScene("StandartMap", Game);
		Engine.RegisterScene("StandartMap2", Game);
	}

	static void Language()
	{
		var c = Add<chooseLang>(Obj("chooseLang", null));
		c.ENG = UI("ENG", null, 0.35f, 0.45f, 0.2f, 0.15f);
		c.RUS = UI("RUS", null, 0.65f, 0.45f, 0.2f, 0.15f);
		c.OK = UI("OK", null, 0.5f, 0.75f, 0.2f, 0.1f);
		Text("Loading", null, 0.5f, 0.9f, "Loading...", false);
		Placeholders();
	}

	static void Menu()
	{
		var desk = Add<AnimationMenu>(Obj("Desk", null));
		desk.CP = Obj("CP", null);
		for (int i = 0; i < 5; i++) Add<Renderer>(Obj(i.ToString(), null)).enabled = false;
		string[] names = { "OnePlayer", "TwoPlayers", "Settings", "Quit" };
		string[] eng = { "ONE PLAYER", "TWO PLAYERS", "SETTINGS", "QUIT" };
		string[] rus = { "ОДИН ИГРОК", "ДВА ИГРОКА", "НАСТРОЙКИ", "ВЫХОД" };
		for (int i = 0; i < 4; i++)
		{
			GameObject b = UI(names[i], null, 0.15f, 0.3f + 0.12f * i, 0.2f, 0.1f);
			Text("Text", b, 0.15f, 0.3f + 0.12f * i, eng[i], false);
			Text("TextRUS", b, 0.15f, 0.3f + 0.12f * i, rus[i], false);
		}
		desk.TwoPlayers = GameObject.Find("TwoPlayers");
		desk.Settings = GameObject.Find("Settings");
		desk.Quit = GameObject.Find("Quit");
		UI("CUSTOMENG", null, 0.15f, 0.82f, 0.2f, 0.1f).GetComponent<GUITexture>().enabled = false;
		UI("CUSTOMRUS", null, 0.15f, 0.82f, 0.2f, 0.1f).GetComponent<GUITexture>().enabled = false;
		GameObject tutor = UI("tutorial", null, 0.92f, 0.08f, 0.08f, 0.1f);
		var t = Add<tutorial>(tutor);
		t.panel = UI("tutorialPanel", null, 0.5f, 0.5f, 0.7f, 0.7f);
		t.panel.SetActive(false);
		Add<blinking>(tutor);
		desk.tutorBut = tutor;
		desk.SPS = PlayPanel<settingsForAI>("SPS");
		desk.SPS_RUS = PlayPanel<settingsForAI>("SPS_RUS");
		desk.NZH = PlayPanel<settingsForTP>("NZH");
		desk.NZH_RUS = PlayPanel<settingsForTP>("NZH_RUS");
		desk.OS = Options("OS", true, null);
		desk.OS_RUS = Options("OS_RUS", true, null);
		CustomScreen(tutor);
		Placeholders();
	}

	/// <summary>The One Player (settingsForAI) or Two Players (settingsForTP) panel: the slider
	/// lines, play, and an inactive ChangeLevel that opens the game. The panel is unscaled, so that
	/// the sliders' widgets sit on their bars; its picture is the child "background".</summary>
	static GameObject PlayPanel<T>(string name) where T : settingsForAI, new()
	{
		GameObject panel = Obj(name, null);
		UI("background", panel, 0.6f, 0.5f, 0.6f, 0.7f);
		var s = Add<T>(panel);
		s.play = UI("play", panel, 0.6f, 0.8f, 0.2f, 0.08f);
		s.loadLevel = Obj("level", panel);
		Add<ChangeLevel>(s.loadLevel).change = s.gameType == 1 ? 1 : 2;
		s.loadLevel.SetActive(false);
		GameObject strength = s.gameType == 1 ? Slider<LinePointer>("strength", panel, 0.3f, "3", 44) : null;
		GameObject clock = Slider<LinePointer2>("clock", panel, 0.45f, "X", 0);
		GameObject first = Slider<LinePointer3>("firstMove", panel, 0.6f, "0", 0);
		Text("pointerText", first, 0.25f, 0.6f, "FIRST MOVE", true);
		s.line1 = strength ?? clock;
		s.line2 = strength == null ? first : clock;
		s.line3 = strength == null ? null : first;
		panel.SetActive(false);
		return panel;
	}

	/// <summary>A slider line: the bar (the script, a GUITexture), its widget and value label.</summary>
	static GameObject Slider<T>(string name, GameObject parent, float y, string value, float at) where T : MonoBehaviour, new()
	{
		GameObject bar = UI(name, parent, 0.6f, y, 0.5f, 0.05f);
		T slider = Add<T>(bar);
		Set(slider, "sliderBar", bar.GetComponent<GUITexture>());
		Set(slider, "sliderWidget", Widget(bar, at));
		Set(slider, "myValueImiter", Text("value", bar, 0.9f, y, value, true));
		bar.SetActive(false);
		return bar;
	}

	/// <summary>A slider's widget: a child of the bar, at -0.5 to 0.5 of its width.</summary>
	static GUITexture Widget(GameObject bar, float percent)
	{
		GameObject w = Obj("widget", bar);
		w.transform.localScale = new Vector3(0.05f, 1, 1);
		w.transform.localPosition = new Vector3(Math.Max(-0.475f, Math.Min(0.475f, percent / 100 - 0.5f)), 0, 0);
		return w.AddComponent<GUITexture>();
	}

	/// <summary>The settings screen (options) with its buttons; its hit areas are fixed in the script.</summary>
	static GameObject Options(string name, bool menu, GameObject dp)
	{
		GameObject os = UI(name, null, 0.5f, 0.5f, 0.9f, 0.9f);
		var o = Add<options>(os);
		o.menu = menu;
		o.DP = dp;
		o.OK = UI("OK", os, 0.85f, 0.85f, 0.12f, 0.08f);
		o.changeTMode = UI("quality", os, 0.51f, 0.25f, 0.4f, 0.09f);
		o.changeSMode = UI("shadows", os, 0.445f, 0.34f, 0.24f, 0.07f);
		o.changeLMode = UI("languagePrompt", os, 0.607f, 0.44f, 0.21f, 0.08f);
		o.changeMMode = UI("reflection", os, 0.437f, 0.535f, 0.22f, 0.06f);
		o.changeMode = UI("view", os, 0.523f, 0.25f, 0.41f, 0.08f);
		o.changeRMode = UI("control", os, 0.457f, 0.34f, 0.28f, 0.07f);
		o.changeIMode = UI("inverse", os, 0.574f, 0.44f, 0.23f, 0.08f);
		o.changeMode.SetActive(false);
		o.changeRMode.SetActive(false);
		o.changeIMode.SetActive(false);
		os.SetActive(false);
		return os;
	}

	/// <summary>The customisation screen: Style, MOD and Store tabs, white or black, OK.</summary>
	static void CustomScreen(GameObject tutor)
	{
		GameObject customObj = Obj("Custom", null);
		var custom = Add<Custom>(customObj);
		custom.tutorBut = tutor;
		GameObject j = custom.j = Obj("CustomScreen", null);
		custom.Style = UI("Style", j, 0.2f, 0.12f, 0.14f, 0.08f);
		custom.MOD = UI("MOD", j, 0.35f, 0.12f, 0.14f, 0.08f);
		custom.Store = UI("Store", j, 0.5f, 0.12f, 0.14f, 0.08f);
		custom.OK = UI("OK", j, 0.9f, 0.93f, 0.12f, 0.08f);
		GameObject style = custom.StyleActivity = Obj("StyleActivity", j);
		Text("txt", style, 0.1f, 0.2f, "COLOUR:", true);
		custom.white = UI("white", style, 0.12f, 0.28f, 0.12f, 0.07f);
		custom.black = UI("black", style, 0.26f, 0.28f, 0.12f, 0.07f);
		GameObject showCamera = Obj("ShowCamera", j);
		custom.cameraModel = Obj("cameraModel", showCamera);
		Add<Renderer>(custom.cameraModel);
		Add<CameraTexture>(UI("previewArea", j, 0.8f, 0.45f, 0.3f, 0.4f));
		string[] channels = { "red", "green", "blue" };
		var lines = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			lines[i] = Obj(channels[i], style);
			GameObject bar = UI("pointer", lines[i], 0.33f, 0.38f + 0.07f * i, 0.5f, 0.05f);
			var p = Add<LinePointer4RGB0>(bar);
			p.RGB = i + 1;
			p.sliderBar = bar.GetComponent<GUITexture>();
			p.sliderWidget = Widget(bar, 100);
			p.mainModel = custom.cameraModel;
			p.CustomObj = customObj;
		}
		custom.line1 = lines[0];
		custom.line2 = lines[1];
		custom.line3 = lines[2];
		var map = Add<setMap>(Obj("setMap", style));
		var maps = new GameObject[5];
		float[] mapX = { 0.1175f, 0.2225f, 0.329f, 0.435f, 0.541f };
		for (int i = 0; i < 5; i++)
		{
			maps[i] = UI("map" + (i + 1), style, mapX[i], 0.66f, 0.09f, 0.11f);
			maps[i].GetComponent<GUITexture>().enabled = false;
		}
		map.obj1 = maps[0]; map.obj2 = maps[1]; map.obj3 = maps[2]; map.obj4 = maps[3]; map.obj5 = maps[4];

		GameObject mod = custom.MODActivity = Obj("MODActivity", j);
		var pcm = Add<PartControlMOD>(mod);
		Text("AdditionLabel", mod, 0.3f, 0.3f, "Choose a category and an addition on the right", true);
		Text("AdditionLabel2", mod, 0.3f, 0.4f, "Nothing here", true);
		pcm.propositionsGO = Obj("items", mod);
		var items = Add<itemsPropose>(pcm.propositionsGO);
		items.TEX = Offer(mod);
		items.buttonToSet = UI("buttonToSet", mod, 0.75f, 0.7f, 0.15f, 0.07f);
		Paging(pcm, mod);

		GameObject store = custom.StoreActivity = Obj("StoreActivity", j);
		var pc = Add<PartControl>(store);
		Text("AdditionLabel", store, 0.3f, 0.3f, "Choose a category and an addition on the right", true);
		GameObject note = Text("NoteLabel", store, 0.3f, 0.4f, "You have already bought this item!", false);
		Add<NoteLabel>(note);
		pc.propositionsGO = Obj("offers", store);
		Add<propositions>(pc.propositionsGO).TEX = Offer(store);
		var buy = Add<buyItem>(UI("buy", store, 0.75f, 0.7f, 0.15f, 0.07f));
		buy.propositionsGO = pc.propositionsGO;
		buy.noteLabel = note;
		Paging(pc, store);
		j.SetActive(false);
	}

	/// <summary>The picture of an offer with its Name, Category and Description.</summary>
	static GameObject Offer(GameObject parent)
	{
		GameObject tex = UI("TEX", parent, 0.75f, 0.45f, 0.2f, 0.3f);
		Text("Name", tex, 0.75f, 0.33f, "", true);
		Text("Category", tex, 0.75f, 0.38f, "", true);
		Text("Description", tex, 0.75f, 0.5f, "", true);
		return tex;
	}

	/// <summary>The category tabs and the paging buttons of PartControl or PartControlMOD.</summary>
	static void Paging(MonoBehaviour control, GameObject parent)
	{
		Set(control, "part1", UI("part1", parent, 0.2f, 0.85f, 0.14f, 0.07f));
		Set(control, "part2", UI("part2", parent, 0.35f, 0.85f, 0.14f, 0.07f));
		Set(control, "part3", UI("part3", parent, 0.5f, 0.85f, 0.14f, 0.07f));
		Set(control, "butBack", UI("back", parent, 0.6f, 0.5f, 0.06f, 0.1f));
		Set(control, "butForw", UI("forward", parent, 0.9f, 0.5f, 0.06f, 0.1f));
	}

	// The board: squares of size 1 from (-3.5, 0, 3.5) for a8 to (3.5, 0, -3.5) for h1, seen from
	// above by the camera; the reference rooks are spaced so that PiecePosition's 0.96 and 1.04
	// steps land on the squares.
	static readonly Vector3 h1 = new Vector3(3.5f, 0, -3.5f);
	static readonly Vector3 step = new Vector3(1 / 0.96f, 0, -1 / 1.04f);

	static void Game()
	{
		Add<Renderer>(Obj("Script1", null)).gameObject.AddComponent<ChessEngine>();
		GameObject script2 = Obj("Script2", null);
		Add<Renderer>(script2);
		var s = Add<Scriptings>(script2);
		Add<Renderer>(Obj("Script4", null));
		GameObject pivot = Obj("CameraPivot", null);
		GameObject cam = Obj("Main Camera", pivot);
		cam.transform.localPosition = new Vector3(0, 10, 0);
		Add<Camera>(cam);
		Add<Renderer>(Obj("board", null)).material = new Material("board");
		Add<Renderer>(Obj("Map", null));
		Add<Light>(Obj("Directional light", null));
		Plane("plane_a8", new Vector3(-3.5f, 0, 3.5f));
		Plane("plane_h1", h1);
		Add<Renderer>(Obj("black_rook_scaled_a8", null)).material = new Material("black");
		GameObject.Find("black_rook_scaled_a8").transform.position = h1 - step * 7;
		Add<Renderer>(Obj("white_rook_scaled_h1", null)).material = new Material("white");
		GameObject.Find("white_rook_scaled_h1").transform.position = h1;
		GameObject templates = Obj("chessboard_min2", null);
		string[,] starts = { { "pawn", "h2" }, { "knight", "g1" }, { "oponents_knight", "g3" }, { "bishop", "f1" }, { "rook", "h1" }, { "queen", "d1" }, { "king", "e1" } };
		for (int i = 0; i < starts.GetLength(0); i++)
		{
			GameObject piece = Obj(starts[i, 0], templates);
			string at = starts[i, 1];
			piece.transform.position = h1 - new Vector3(step.x * ('h' - at[0]), 0, step.z * (at[1] - '1'));
			Add<Renderer>(piece).material = new Material(starts[i, 0]);
			Add<pieceDie>(piece);
			Add<Renderer>(Obj("model2D", piece)).material = new Material(starts[i, 0] + "2D");
		}
		s.DifferentModelPacks001 = Obj("DifferentModelPacks001", null);
		s.DifferentModelPacks002 = Obj("DifferentModelPacks002", null);
		s.DifferentModelPacks003 = Obj("DifferentModelPacks003", null);
		s.DifferentModelPacks001.SetActive(false);
		s.DifferentModelPacks002.SetActive(false);
		s.DifferentModelPacks003.SetActive(false);
		Text("Thinking", null, 0.5f, 0.04f, "Thinking...", false);
		foreach (string overlay in new[] { "Checkmate", "Draw", "Check" }) Faded(UI(overlay, null, 0.5f, 0.5f, 0.4f, 0.2f));
		Faded(UI("chooseWhite", null, 0.497f, 0.517f, 0.29f, 0.47f));
		Faded(UI("chooseBlack", null, 0.497f, 0.517f, 0.29f, 0.47f));
		Text("TimeWhite", null, 0.92f, 0.8f, "", true);
		Text("TimeBlack", null, 0.92f, 0.2f, "", true);
		WithRus(UI("MENU", null, 0.08f, 0.07f, 0.12f, 0.08f));
		WithRus(UI("undo", null, 0.08f, 0.92f, 0.12f, 0.08f));
		WithRus(UI("redo", null, 0.92f, 0.92f, 0.12f, 0.08f));
		s.PS = UI("PS", null, 0.2f, 0.6f, 0.36f, 0.5f);
		WithRus(UI("restart", s.PS, 0.17f, 0.417f, 0.228f, 0.064f));
		WithRus(UI("load", s.PS, 0.85f, 0.4f, 0.15f, 0.08f));
		WithRus(UI("save", s.PS, 0.85f, 0.55f, 0.15f, 0.08f));
		s.PS.SetActive(false);
		GameObject dp = Obj("DP", null);
		Add<setDead>(dp);
		for (int side = 0; side < 2; side++)
		{
			GameObject notes = Obj("notePlace" + side, dp);
			for (int i = 1; i <= 16; i++) Add<deadPlace>(UI("place" + i, notes, 0.03f + 0.94f * side, 0.1f + 0.05f * (i - 1), 0.04f, 0.045f));
			GameObject die = Obj(side == 0 ? "DiePointW" : "DiePointB", null);
			die.transform.position = new Vector3(side == 0 ? -6 : 6, 0, 0);
			for (int i = 1; i <= 16; i++)
			{
				GameObject place = Obj("Place" + i, die);
				place.transform.localPosition = new Vector3((side == 0 ? -1 : 1) * ((i - 1) / 8), 0, 3.5f - (i - 1) % 8);
				Add<deadPoint>(place);
			}
		}
		s.OS = Options("OS", false, dp);
		s.OS_RUS = Options("OS_RUS", false, dp);
		dp.SetActive(false);
		GameObject gui = s.GUIGO = Obj("GUI", null);
		var control = Add<GUIControl>(gui);
		control.SaveObj = control.SaveObjRUS = SaveDialog(gui);
		control.LoadObj = control.LoadObjRUS = LoadDialog(gui);
		control.SuccObj = control.SuccObjRUS = Dialog("Success", gui);
		control.FailObj = control.FailObjRUS = Dialog("Failure", gui);
		s.NT = Obj("NT", null);
		Add<NotaGenerate>(s.NT);
		Text("Text", s.NT, 0.85f, 0.5f, "", true);
		Text("Shadow", s.NT, 0.85f, 0.5f, "", true);
		s.NT.SetActive(false);
		Add<adsControl>(Obj("Ads", null));
		Placeholders();
	}

	/// <summary>A square of the board: a Rigidbody the raycast hits, with its lights.</summary>
	static void Plane(string name, Vector3 at)
	{
		GameObject plane = Obj(name, null);
		plane.transform.position = at;
		plane.transform.localScale = new Vector3(1, 0.1f, 1);
		Add<Rigidbody>(plane);
		foreach (string light in new[] { "OldNewMoveLight", "AttackLight", "MoveLight", "DynamicLight" }) Add<Light>(Obj(light, plane)).enabled = false;
		Add<Renderer>(Obj("LightKeeper", plane)).enabled = false;
	}

	static void Faded(GameObject overlay) { overlay.GetComponent<GUITexture>().color = new Color(1, 1, 1, 0); }

	/// <summary>The Russian twin of a button, hidden until Scriptings.setLangs shows it.</summary>
	static void WithRus(GameObject button)
	{
		Vector3 p = button.transform.position, size = button.transform.localScale;
		UI("RUS", button, p.x, 1 - p.y, size.x, size.y).GetComponent<GUITexture>().enabled = false;
	}

	static GameObject SaveDialog(GameObject gui)
	{
		GameObject d = UI("Save", gui, 0.5f, 0.5f, 1, 1);
		var sgui = Add<SGUI>(d);
		sgui.OK = UI("OK", d, 0.4f, 0.65f, 0.15f, 0.08f);
		sgui.Cancel = UI("Cancel", d, 0.6f, 0.65f, 0.15f, 0.08f);
		sgui.TGUI = new GUIStyle();
		d.SetActive(false);
		return d;
	}

	static GameObject LoadDialog(GameObject gui)
	{
		GameObject d = UI("Load", gui, 0.5f, 0.5f, 1, 1);
		var lgui = Add<LGUI>(d);
		GameObject row = lgui.LoadPanel = UI("LoadPanel", d, 0.494f, 0.085f, 0.6f, 0.08f);
		GameObject border = Obj("border", row);
		border.AddComponent<GUITexture>();
		GameObject delete = Obj("delete", row);
		delete.transform.localPosition = new Vector3(0.45f, 0, 0);
		delete.transform.localScale = new Vector3(0.05f, 0.06f, 1);
		delete.AddComponent<GUITexture>();
		Text("Text", row, 0.45f, 0.085f, "", false).transform.localPosition = Vector3.zero;
		lgui.Panel = UI("Panel", d, 0.5f, 0.45f, 0.6f, 0.6f);
		lgui.OK = UI("OK", d, 0.4f, 0.9f, 0.15f, 0.08f);
		lgui.Cancel = UI("Cancel", d, 0.6f, 0.9f, 0.15f, 0.08f);
		d.SetActive(false);
		return d;
	}

	static GameObject Dialog(string name, GameObject gui)
	{
		GameObject d = UI(name, gui, 0.5f, 0.5f, 1, 1);
		Add<SFGUI>(d).OK = UI("OK", d, 0.5f, 0.6f, 0.15f, 0.08f);
		d.SetActive(false);
		return d;
	}

	static GameObject Obj(string name, GameObject parent)
	{
		var go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
			go.transform.localPosition = Vector3.zero;
		}
		return go;
	}

	/// <summary>A GUITexture at centre (x, y), in screen fractions from the top left, of size w by h.</summary>
	static GameObject UI(string name, GameObject parent, float x, float y, float w, float h)
	{
		GameObject go = Obj(name, parent);
		go.transform.position = new Vector3(x, 1 - y, 0);
		go.transform.localScale = new Vector3(w, h, 1);
		go.AddComponent<GUITexture>();
		return go;
	}

	static GameObject Text(string name, GameObject parent, float x, float y, string text, bool enabled)
	{
		GameObject go = Obj(name, parent);
		go.transform.position = new Vector3(x, 1 - y, 0);
		var t = go.AddComponent<GUIText>();
		t.text = text;
		t.enabled = enabled;
		return go;
	}

	static T Add<T>(GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

	static void Set(object target, string field, object value) { target.GetType().GetField(field).SetValue(target, value); }

	/// <summary>Each empty Texture2D and Material field of the scene's scripts gets a blank
	/// placeholder named after the field.</summary>
	static void Placeholders()
	{
		foreach (GameObject go in Engine.Objects)
			foreach (MonoBehaviour c in go.GetComponents<MonoBehaviour>())
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
				{
					if (f.GetValue(c) != null) continue;
					if (f.FieldType == typeof(Texture2D)) f.SetValue(c, new Texture2D(f.Name));
					else if (f.FieldType == typeof(Material)) f.SetValue(c, new Material(f.Name));
				}
	}
}
