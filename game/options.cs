/*
 * Presents a two-tab settings panel, saves each choice in PlayerPrefs, and shows the current
 * choice on a toggle button's texture. LoadSettings reads every stored preference, with a default,
 * and shows it on its button. Outside the menu it also applies each setting to scene objects found
 * by name: the Scriptings component on Script2, the Directional light, the Map and the
 * CameraPivot. Start sets up the first tab and picks the language, and in the menu it calls
 * LoadSettings. OnGUI hit-tests mouse releases against fixed screen-fraction rectangles for the
 * active tab and applies and saves the matching choice. changeOrtoMode switches the board between
 * a perspective 3D view (0), an orthographic 3D view (1) and flat 2D sprites (2).
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public partial class options : MonoBehaviour
{
	/// <summary>
	/// Set in Start to "ENG" or "RUS" from the stored Language value. It picks which set of click
	/// rectangles OnGUI uses. With any other stored value it keeps its serialized value, and then
	/// only the language-independent rectangles (load language, reflection, tabs, OK) can respond.
	/// </summary>
	public string Language;

	/// <summary>
	/// Released and pressed looks of the OK button: a MouseDown inside OK shows OKOn, and every
	/// MouseUp puts OKOff back.
	/// </summary>
	public Texture2D OKOff;

	public Texture2D OKOn;

	/// <summary>
	/// Its transform position and localScale are read as screen fractions with y pointing up,
	/// giving the centre and size of the OK hit box.
	/// </summary>
	public GameObject OK;

	/// <summary>
	/// True when the panel runs in the menu: choices are then only saved and shown on the buttons.
	/// Texture quality is the exception, because it is applied globally in both cases.
	/// </summary>
	public bool menu;

	/// <summary>
	/// W and H hold the screen size taken once in Start; every click rectangle is scaled by them,
	/// so they go stale if the screen size changes afterwards.
	/// </summary>
	public float W;

	public float H;

	/// <summary>
	/// Toggle buttons, each with a GUITexture showing its current choice. changeMode, changeRMode
	/// and changeIMode (view, gyro, inverse) belong to tab 1; changeTMode, changeSMode, changeLMode
	/// and changeMMode (quality, shadows, load language, reflection) belong to tab 0.
	/// </summary>
	public GameObject changeMode;

	public GameObject changeRMode;

	public GameObject changeTMode;

	public GameObject changeSMode;

	public GameObject changeIMode;

	public GameObject changeLMode;

	public GameObject changeMMode;

	/// <summary>
	/// Shown only in view mode 2 and hidden by the other two views.
	/// </summary>
	public GameObject DP;

	/// <summary>
	/// Button face textures, one for each state a setting can take; they are only swapped onto the
	/// buttons, never changed.
	/// </summary>
	public Texture2D changeTLMode;

	public Texture2D changeTMMode;

	public Texture2D changeTHMode;

	public Texture2D changeSOnMode;

	public Texture2D changeSOffMode;

	public Texture2D change3DMode;

	public Texture2D change2DMode;

	public Texture2D changeORTOMode;

	public Texture2D changeGYMode;

	public Texture2D changeTOMode;

	public Texture2D changeNOGYMode;

	public Texture2D changeIOnMode;

	public Texture2D changeIOffMode;

	public Texture2D changeLOnMode;

	public Texture2D changeLOffMode;

	public Texture2D changeMOnMode;

	public Texture2D changeMOffMode;

	/// <summary>
	/// Panel backgrounds: ANGa for tab 1 and ANGr for tab 0.
	/// </summary>
	public Texture2D ANGa;

	public Texture2D ANGr;

	/// <summary>
	/// Active tab, 0 or 1; it decides which group of rectangles OnGUI tests.
	/// </summary>
	public int mode;

	public GameObject MapModel;

	/// <summary>
	/// True when no gyroscope is available; OnGUI then ignores the gyro rectangles entirely.
	/// </summary>
	public bool NoGyro;

	/// <summary>
	/// Each preference is read with its default (quality 3, load language 1, all others 0), shown
	/// on its button and, outside the menu, applied to the scene.
	/// </summary>
	public virtual void LoadSettings()
	{
		// The second argument applies the expensive quality changes immediately rather than
		// deferring them.
		QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("TextureQuality", 3), true);
		// Branches on the level actually active after the call, not the raw stored number.
		int qualityLevel = QualitySettings.GetQualityLevel();
		// A stored level other than 2, 3 or 4 matches no branch, which leaves both the HighLevel
		// flag and the button texture as they were.
		if (qualityLevel == 2)
		{
			// Outside the menu, Scriptings.HighLevel is set true only for level 4; levels 2 and 3
			// both clear it.
			if (!menu)
			{
				((Scriptings)GameObject.Find("Script2").GetComponent(typeof(Scriptings))).HighLevel = false;
			}
			((GUITexture)changeTMode.GetComponent(typeof(GUITexture))).texture = changeTLMode;
		}
		else if (qualityLevel == 3)
		{
			if (!menu)
			{
				((Scriptings)GameObject.Find("Script2").GetComponent(typeof(Scriptings))).HighLevel = false;
			}
			((GUITexture)changeTMode.GetComponent(typeof(GUITexture))).texture = changeTMMode;
		}
		else if (qualityLevel == 4)
		{
			if (!menu)
			{
				((Scriptings)GameObject.Find("Script2").GetComponent(typeof(Scriptings))).HighLevel = true;
			}
			((GUITexture)changeTMode.GetComponent(typeof(GUITexture))).texture = changeTHMode;
		}
		// Shadows 1 gives soft shadows and 0 none; any other stored value leaves both the light
		// and the button unchanged.
		if (PlayerPrefs.GetInt("Shadows", 0) == 0)
		{
			if (!menu)
			{
				((Light)GameObject.Find("Directional light").GetComponent(typeof(Light))).shadows = LightShadows.None;
			}
			((GUITexture)changeSMode.GetComponent(typeof(GUITexture))).texture = changeSOffMode;
		}
		else if (PlayerPrefs.GetInt("Shadows", 0) == 1)
		{
			if (!menu)
			{
				((Light)GameObject.Find("Directional light").GetComponent(typeof(Light))).shadows = LightShadows.Soft;
			}
			((GUITexture)changeSMode.GetComponent(typeof(GUITexture))).texture = changeSOnMode;
		}
		// OrtoMode 0 is the perspective 3D view, 1 is orthographic and 2 is flat 2D; in game
		// changeOrtoMode rebuilds the scene for it.
		int orthoMode = PlayerPrefs.GetInt("OrtoMode", 0);
		if (orthoMode == 0)
		{
			if (!menu)
			{
				changeOrtoMode(0);
			}
			((GUITexture)changeMode.GetComponent(typeof(GUITexture))).texture = change3DMode;
		}
		else if (orthoMode == 1)
		{
			if (!menu)
			{
				changeOrtoMode(1);
			}
			((GUITexture)changeMode.GetComponent(typeof(GUITexture))).texture = changeORTOMode;
		}
		else if (orthoMode == 2)
		{
			if (!menu)
			{
				changeOrtoMode(2);
			}
			((GUITexture)changeMode.GetComponent(typeof(GUITexture))).texture = change2DMode;
		}
		// Inverse only sets Scriptings.allowInverse in game; in the menu it sets just the button
		// texture.
		if (PlayerPrefs.GetInt("Inverse", 0) == 0)
		{
			if (!menu)
			{
				((Scriptings)GameObject.Find("Script2").GetComponent(typeof(Scriptings))).allowInverse = false;
			}
			((GUITexture)changeIMode.GetComponent(typeof(GUITexture))).texture = changeIOffMode;
		}
		else if (PlayerPrefs.GetInt("Inverse", 0) == 1)
		{
			if (!menu)
			{
				((Scriptings)GameObject.Find("Script2").GetComponent(typeof(Scriptings))).allowInverse = true;
			}
			((GUITexture)changeIMode.GetComponent(typeof(GUITexture))).texture = changeIOnMode;
		}
		// Load language has no scene effect here, only its button; it defaults to 1, shown as on.
		if (PlayerPrefs.GetInt("OnLoadLang", 1) == 0)
		{
			((GUITexture)changeLMode.GetComponent(typeof(GUITexture))).texture = changeLOffMode;
		}
		else if (PlayerPrefs.GetInt("OnLoadLang", 1) == 1)
		{
			((GUITexture)changeLMode.GetComponent(typeof(GUITexture))).texture = changeLOnMode;
		}
		// Outside the menu, reflection shows or hides the Map renderer to match the stored value.
		if (PlayerPrefs.GetInt("Reflection", 0) == 0)
		{
			if (!menu)
			{
				reflection(0);
			}
			((GUITexture)changeMMode.GetComponent(typeof(GUITexture))).texture = changeMOffMode;
		}
		else if (PlayerPrefs.GetInt("Reflection", 0) == 1)
		{
			if (!menu)
			{
				reflection(1);
			}
			((GUITexture)changeMMode.GetComponent(typeof(GUITexture))).texture = changeMOnMode;
		}
		// Gyro availability comes from Scriptings.Gyro in game and from
		// SystemInfo.supportsGyroscope in the menu. In both cases NoGyro is recorded and the
		// button shows the no-gyro face when none is available.
		if (!menu)
		{
			if (((Scriptings)GameObject.Find("Script2").GetComponent(typeof(Scriptings))).Gyro)
			{
				NoGyro = false;
				// A stored Gyro value other than 0 or 1 leaves allowGyro and the button as they
				// were.
				if (PlayerPrefs.GetInt("Gyro", 0) == 1)
				{
					((Scriptings)GameObject.Find("Script2").GetComponent(typeof(Scriptings))).allowGyro = true;
					((GUITexture)changeRMode.GetComponent(typeof(GUITexture))).texture = changeGYMode;
				}
				else if (PlayerPrefs.GetInt("Gyro", 0) == 0)
				{
					((Scriptings)GameObject.Find("Script2").GetComponent(typeof(Scriptings))).allowGyro = false;
					((GUITexture)changeRMode.GetComponent(typeof(GUITexture))).texture = changeTOMode;
				}
			}
			else
			{
				NoGyro = true;
				((GUITexture)changeRMode.GetComponent(typeof(GUITexture))).texture = changeNOGYMode;
			}
		}
		else if (menu && SystemInfo.supportsGyroscope)
		{
			NoGyro = false;
			if (PlayerPrefs.GetInt("Gyro", 0) == 1)
			{
				((GUITexture)changeRMode.GetComponent(typeof(GUITexture))).texture = changeGYMode;
			}
			else if (PlayerPrefs.GetInt("Gyro", 0) == 0)
			{
				((GUITexture)changeRMode.GetComponent(typeof(GUITexture))).texture = changeTOMode;
			}
		}
		else if (menu && !SystemInfo.supportsGyroscope)
		{
			NoGyro = true;
			((GUITexture)changeRMode.GetComponent(typeof(GUITexture))).texture = changeNOGYMode;
		}
	}

	/// <summary>
	/// Puts the panel on tab 0 and shows that tab's four buttons; the tab-1 buttons keep whatever
	/// active state the scene gave them until a tab switch hides them.
	/// </summary>
	public virtual void Start()
	{
		// Done here so reflection and changeOrtoMode have the board to work with; reflection still
		// looks Map up again on each call.
		MapModel = GameObject.Find("Map");
		// Click rectangles are fractions, so they are scaled by this size, e.g. 0.308 of W=1000 is
		// x=308.
		W = (float)Screen.width;
		H = (float)Screen.height;
		((GUITexture)GetComponent(typeof(GUITexture))).texture = ANGr;
		mode = 0;
		changeTMode.SetActive(true);
		changeSMode.SetActive(true);
		changeLMode.SetActive(true);
		changeMMode.SetActive(true);
		// Stored 0 means English and 1 Russian; other values keep the serialized Language.
		if (PlayerPrefs.GetInt("Language", 0) == 0)
		{
			Language = "ENG";
		}
		else if (PlayerPrefs.GetInt("Language", 0) == 1)
		{
			Language = "RUS";
		}
		// In the menu nothing else loads the saved settings, so the buttons show them from here.
		if (menu)
		{
			LoadSettings();
		}
	}

	/// <summary>
	/// 1 shows the reflection of the board (the Map object's renderer), 0 hides it.
	/// </summary>
	public virtual void reflection(int on)
	{
		// Looking Map up on every call means this works even when Start has not run yet.
		MapModel = GameObject.Find("Map");
		// Any value other than 1 hides the renderer.
		MapModel.GetComponent<Renderer>().enabled = on == 1;
	}

	/// <summary>
	/// Values other than 0, 1 or 2 match no case and change nothing.
	/// </summary>
	public virtual void changeOrtoMode(int view)
	{
		GameObject cameraPivot = GameObject.Find("CameraPivot");
		GameObject piece = null;
		int place = default(int);
		string column = string.Empty;
		// All three views first clear the camera pivot's turn, then set piece visibility, captured
		// pieces, the DP object, camera projection, Scriptings.GameOMode and shadows.
		switch (view)
		{
		case 0:
		{
			// The x, y and z parts of the pivot rotation are cleared one at a time, each step
			// re-reading what the previous assignment left. Only w remains, which puts the pivot
			// back to its unrotated facing.
			Quaternion rotationX = cameraPivot.transform.rotation;
			rotationX.x = 0f;
			cameraPivot.transform.rotation = rotationX;
			Quaternion rotationY = cameraPivot.transform.rotation;
			rotationY.y = 0f;
			cameraPivot.transform.rotation = rotationY;
			Quaternion rotationZ = cameraPivot.transform.rotation;
			rotationZ.z = 0f;
			cameraPivot.transform.rotation = rotationZ;
			column = string.Empty;
			// Columns a to h combined with rows 1 to 8 form the names piece_a1 to piece_h8, e.g.
			// i=4 and row=2 give "piece_e2". Squares with no such object return null and are
			// skipped.
			for (int i = 0; i <= 7; i++)
			{
				switch (i)
				{
				case 0:
					column = "a";
					break;
				case 1:
					column = "b";
					break;
				case 2:
					column = "c";
					break;
				case 3:
					column = "d";
					break;
				case 4:
					column = "e";
					break;
				case 5:
					column = "f";
					break;
				case 6:
					column = "g";
					break;
				case 7:
					column = "h";
					break;
				}
				for (int row = 1; row <= 8; row++)
				{
					// In 3D the piece's own renderer is shown and its model2D child is hidden.
					piece = GameObject.Find("piece_" + column + row.ToString());
					if ((Object)piece != (Object)null)
					{
						((Renderer)((Component)piece.transform.Find("model2D")).gameObject.GetComponent(typeof(Renderer))).enabled = false;
						((Renderer)piece.gameObject.GetComponent(typeof(Renderer))).enabled = true;
					}
				}
			}
			// DiePointW and DiePointB each hold slots Place1 to Place16 with a deadPoint
			// component. Only slots marked holded have their killed piece shown again, and empty
			// slots are left alone.
			for (place = 1; place <= 16; place++)
			{
				GameObject diePoint = GameObject.Find("DiePointW");
				if (diePoint.transform.Find("Place" + place.ToString()).gameObject.GetComponent<deadPoint>().holded)
				{
					diePoint.transform.Find("Place" + place.ToString()).gameObject.GetComponent<deadPoint>().killed.GetComponent<Renderer>().enabled = true;
				}
				diePoint = GameObject.Find("DiePointB");
				if (diePoint.transform.Find("Place" + place.ToString()).gameObject.GetComponent<deadPoint>().holded)
				{
					diePoint.transform.Find("Place" + place.ToString()).gameObject.GetComponent<deadPoint>().killed.GetComponent<Renderer>().enabled = true;
				}
			}
			// Turns on the perspective camera and records view 0 in Scriptings.GameOMode.
			DP.SetActive(false);
			((Camera)((Component)cameraPivot.transform.Find("Main Camera")).GetComponent(typeof(Camera))).orthographic = false;
			((Scriptings)GameObject.Find("Script2").GetComponent(typeof(Scriptings))).GameOMode = 0;
			// Shadows are restored from the saved preference because view 2 forces them off.
			if (PlayerPrefs.GetInt("Shadows", 0) == 1)
			{
				((Light)GameObject.Find("Directional light").GetComponent(typeof(Light))).shadows = LightShadows.Soft;
			}
			else
			{
				((Light)GameObject.Find("Directional light").GetComponent(typeof(Light))).shadows = LightShadows.None;
			}
			// Notation is switched off whenever it is on, here and in view 1.
			if (((Scriptings)GameObject.Find("Script2").GetComponent(typeof(Scriptings))).notaEnabled)
			{
				((Scriptings)GameObject.Find("Script2").GetComponent(typeof(Scriptings))).notaEnable(false);
			}
			break;
		}
		case 1:
		{
			// Orthographic view keeps the 3D models but still turns the camera pivot back.
			Quaternion rotationX = cameraPivot.transform.rotation;
			rotationX.x = 0f;
			cameraPivot.transform.rotation = rotationX;
			Quaternion rotationY = cameraPivot.transform.rotation;
			rotationY.y = 0f;
			cameraPivot.transform.rotation = rotationY;
			Quaternion rotationZ = cameraPivot.transform.rotation;
			rotationZ.z = 0f;
			cameraPivot.transform.rotation = rotationZ;
			// GameOMode is read before it is overwritten below. Only coming from the flat view,
			// which swapped the renderers, are the 3D models brought back.
			if (((Scriptings)GameObject.Find("Script2").GetComponent(typeof(Scriptings))).GameOMode == 2)
			{
				column = string.Empty;
				for (int i = 0; i <= 7; i++)
				{
					switch (i)
					{
					case 0:
						column = "a";
						break;
					case 1:
						column = "b";
						break;
					case 2:
						column = "c";
						break;
					case 3:
						column = "d";
						break;
					case 4:
						column = "e";
						break;
					case 5:
						column = "f";
						break;
					case 6:
						column = "g";
						break;
					case 7:
						column = "h";
						break;
					}
					for (int row = 1; row <= 8; row++)
					{
						piece = GameObject.Find("piece_" + column + row.ToString());
						if ((Object)piece != (Object)null)
						{
							((Renderer)((Component)piece.transform.Find("model2D")).gameObject.GetComponent(typeof(Renderer))).enabled = false;
							((Renderer)piece.gameObject.GetComponent(typeof(Renderer))).enabled = true;
						}
					}
				}
			}
			// Captured pieces are shown again, since view 2 hides them.
			for (place = 1; place <= 16; place++)
			{
				GameObject diePoint = GameObject.Find("DiePointW");
				if (diePoint.transform.Find("Place" + place.ToString()).gameObject.GetComponent<deadPoint>().holded)
				{
					diePoint.transform.Find("Place" + place.ToString()).gameObject.GetComponent<deadPoint>().killed.GetComponent<Renderer>().enabled = true;
				}
				diePoint = GameObject.Find("DiePointB");
				if (diePoint.transform.Find("Place" + place.ToString()).gameObject.GetComponent<deadPoint>().holded)
				{
					diePoint.transform.Find("Place" + place.ToString()).gameObject.GetComponent<deadPoint>().killed.GetComponent<Renderer>().enabled = true;
				}
			}
			// Only the camera projection differs from view 0: it becomes orthographic, and view 1
			// is recorded.
			DP.SetActive(false);
			((Camera)((Component)cameraPivot.transform.Find("Main Camera")).GetComponent(typeof(Camera))).orthographic = true;
			((Scriptings)GameObject.Find("Script2").GetComponent(typeof(Scriptings))).GameOMode = 1;
			if (PlayerPrefs.GetInt("Shadows", 0) == 1)
			{
				((Light)GameObject.Find("Directional light").GetComponent(typeof(Light))).shadows = LightShadows.Soft;
			}
			else
			{
				((Light)GameObject.Find("Directional light").GetComponent(typeof(Light))).shadows = LightShadows.None;
			}
			if (((Scriptings)GameObject.Find("Script2").GetComponent(typeof(Scriptings))).notaEnabled)
			{
				((Scriptings)GameObject.Find("Script2").GetComponent(typeof(Scriptings))).notaEnable(false);
			}
			break;
		}
		case 2:
		{
			// The flat view also starts from the unrotated pivot.
			Quaternion rotationX = cameraPivot.transform.rotation;
			rotationX.x = 0f;
			cameraPivot.transform.rotation = rotationX;
			Quaternion rotationY = cameraPivot.transform.rotation;
			rotationY.y = 0f;
			cameraPivot.transform.rotation = rotationY;
			Quaternion rotationZ = cameraPivot.transform.rotation;
			rotationZ.z = 0f;
			cameraPivot.transform.rotation = rotationZ;
			column = string.Empty;
			for (int pass = 0; pass <= 31; pass++)
			{
				for (int i = 0; i <= 7; i++)
				{
					switch (i)
					{
					case 0:
						column = "a";
						break;
					case 1:
						column = "b";
						break;
					case 2:
						column = "c";
						break;
					case 3:
						column = "d";
						break;
					case 4:
						column = "e";
						break;
					case 5:
						column = "f";
						break;
					case 6:
						column = "g";
						break;
					case 7:
						column = "h";
						break;
					}
					for (int row = 1; row <= 8; row++)
					{
						// In 2D the model2D child is shown and the 3D renderer hidden, the reverse
						// of views 0 and 1.
						piece = GameObject.Find("piece_" + column + row.ToString());
						if ((Object)piece != (Object)null)
						{
							((Renderer)((Component)piece.transform.Find("model2D")).gameObject.GetComponent(typeof(Renderer))).enabled = true;
							((Renderer)piece.gameObject.GetComponent(typeof(Renderer))).enabled = false;
						}
					}
				}
			}
			// Captured pieces in occupied slots are hidden in the flat view.
			for (place = 1; place <= 16; place++)
			{
				GameObject diePoint = GameObject.Find("DiePointW");
				if (diePoint.transform.Find("Place" + place.ToString()).gameObject.GetComponent<deadPoint>().holded)
				{
					diePoint.transform.Find("Place" + place.ToString()).gameObject.GetComponent<deadPoint>().killed.GetComponent<Renderer>().enabled = false;
				}
				diePoint = GameObject.Find("DiePointB");
				if (diePoint.transform.Find("Place" + place.ToString()).gameObject.GetComponent<deadPoint>().holded)
				{
					diePoint.transform.Find("Place" + place.ToString()).gameObject.GetComponent<deadPoint>().killed.GetComponent<Renderer>().enabled = false;
				}
			}
			// Shows DP and sets an orthographic camera and GameOMode 2. Shadows are forced off
			// whatever the saved preference, and notation is left as it is.
			DP.SetActive(true);
			((Camera)((Component)cameraPivot.transform.Find("Main Camera")).GetComponent(typeof(Camera))).orthographic = true;
			((Scriptings)GameObject.Find("Script2").GetComponent(typeof(Scriptings))).GameOMode = 2;
			((Light)GameObject.Find("Directional light").GetComponent(typeof(Light))).shadows = LightShadows.None;
			break;
		}
		}
	}

	/// <summary>
	/// Called for every GUI event, but only MouseDown and MouseUp do anything. Settings are chosen
	/// on release, and a press only highlights OK.
	/// </summary>
	public virtual void OnGUI()
	{
		// A press inside the OK box shows the pressed face. The press itself changes no setting.
		if (Event.current.type == EventType.MouseDown)
		{
			// The OK box spans the transform position ± half its scale in screen fractions. GUI y
			// grows downward, so it is flipped with 1 − y. For example, OK at (0.5, 0.1) with
			// scale (0.2, 0.1) accepts x/W in [0.4, 0.6] and y/H in [0.85, 0.95], edges included.
			if (!(Event.current.mousePosition.x / W < OK.transform.position.x - OK.transform.localScale.x / 2f) && !(Event.current.mousePosition.x / W > OK.transform.position.x + OK.transform.localScale.x / 2f) && !(Event.current.mousePosition.y / H < 1f - OK.transform.position.y - OK.transform.localScale.y / 2f) && !(Event.current.mousePosition.y / H > 1f - OK.transform.position.y + OK.transform.localScale.y / 2f))
			{
				((GUITexture)OK.GetComponent(typeof(GUITexture))).texture = OKOn;
			}
		}
		else
		{
			// Any other event type, such as repaint or layout, leaves immediately.
			if (Event.current.type != EventType.MouseUp)
			{
				return;
			}
			// Logs the release point as screen fractions.
			Debug.Log(Event.current.mousePosition.x / W + ":" + Event.current.mousePosition.y / H);
			// Each rectangle is given as fractions of W and H, with separate ENG and RUS boxes
			// where label sizes differ. For example, with W=1000 and H=800, an ENG release at
			// (350, 200) lies inside x 308–416 and y 166.4–232.8, so it picks quality 2. The ENG
			// boxes exclude their bottom edge with a strict comparison.
			if (mode == 0)
			{
				if ((Language == "ENG" && !(Event.current.mousePosition.x <= 0.308f * W) && !(Event.current.mousePosition.x >= 0.416f * W) && !(Event.current.mousePosition.y <= 0.208f * H) && Event.current.mousePosition.y < 0.291f * H) || (Language == "RUS" && !(Event.current.mousePosition.x <= 0.308f * W) && !(Event.current.mousePosition.x >= 0.419f * W) && !(Event.current.mousePosition.y <= 0.235f * H) && !(Event.current.mousePosition.y >= 0.272f * H)))
				{
					// Quality is applied immediately even in the menu, because QualitySettings is
					// global.
					QualitySettings.SetQualityLevel(2, true);
					PlayerPrefs.SetInt("TextureQuality", 2);
					((GUITexture)changeTMode.GetComponent(typeof(GUITexture))).texture = changeTLMode;
				}
				else if ((Language == "ENG" && !(Event.current.mousePosition.x <= 0.42f * W) && !(Event.current.mousePosition.x >= 0.569f * W) && !(Event.current.mousePosition.y <= 0.208f * H) && Event.current.mousePosition.y < 0.295f * H) || (Language == "RUS" && !(Event.current.mousePosition.x <= 0.432f * W) && !(Event.current.mousePosition.x >= 0.569f * W) && !(Event.current.mousePosition.y <= 0.221f * H) && !(Event.current.mousePosition.y >= 0.277f * H)))
				{
					QualitySettings.SetQualityLevel(3, true);
					PlayerPrefs.SetInt("TextureQuality", 3);
					((GUITexture)changeTMode.GetComponent(typeof(GUITexture))).texture = changeTMMode;
				}
				else if ((Language == "ENG" && !(Event.current.mousePosition.x <= 0.58f * W) && !(Event.current.mousePosition.x >= 0.705f * W) && !(Event.current.mousePosition.y <= 0.208f * H) && Event.current.mousePosition.y < 0.295f * H) || (Language == "RUS" && !(Event.current.mousePosition.x <= 0.575f * W) && !(Event.current.mousePosition.x >= 0.713f * W) && !(Event.current.mousePosition.y <= 0.221f * H) && !(Event.current.mousePosition.y >= 0.277f * H)))
				{
					QualitySettings.SetQualityLevel(4, true);
					PlayerPrefs.SetInt("TextureQuality", 4);
					((GUITexture)changeTMode.GetComponent(typeof(GUITexture))).texture = changeTHMode;
				}
				// Each setting row is an if/else-if over its choices, so one release picks at most
				// one choice per row.
				if ((Language == "ENG" && !(Event.current.mousePosition.x <= 0.329f * W) && !(Event.current.mousePosition.x >= 0.396f * W) && !(Event.current.mousePosition.y <= 0.313f * H) && Event.current.mousePosition.y < 0.367f * H) || (Language == "RUS" && !(Event.current.mousePosition.x <= 0.322f * W) && !(Event.current.mousePosition.x >= 0.398f * W) && !(Event.current.mousePosition.y <= 0.317f * H) && !(Event.current.mousePosition.y >= 0.362f * H)))
				{
					// Outside the menu the light changes at once; in the menu only the preference
					// and button change.
					if (!menu)
					{
						((Light)GameObject.Find("Directional light").GetComponent(typeof(Light))).shadows = LightShadows.Soft;
					}
					PlayerPrefs.SetInt("Shadows", 1);
					((GUITexture)changeSMode.GetComponent(typeof(GUITexture))).texture = changeSOnMode;
				}
				else if ((Language == "ENG" && !(Event.current.mousePosition.x <= 0.44f * W) && !(Event.current.mousePosition.x >= 0.561f * W) && !(Event.current.mousePosition.y <= 0.311f * H) && Event.current.mousePosition.y < 0.383f * H) || (Language == "RUS" && !(Event.current.mousePosition.x <= 0.452f * W) && !(Event.current.mousePosition.x >= 0.55f * W) && !(Event.current.mousePosition.y <= 0.315f * H) && !(Event.current.mousePosition.y >= 0.364f * H)))
				{
					if (!menu)
					{
						((Light)GameObject.Find("Directional light").GetComponent(typeof(Light))).shadows = LightShadows.None;
					}
					PlayerPrefs.SetInt("Shadows", 0);
					((GUITexture)changeSMode.GetComponent(typeof(GUITexture))).texture = changeSOffMode;
				}
				// The load-language boxes are the same for both languages; 0 shows the off face
				// and 1 the on face.
				if (!(Event.current.mousePosition.x <= 0.502f * W) && !(Event.current.mousePosition.x >= 0.612f * W) && !(Event.current.mousePosition.y <= 0.401f * H) && !(Event.current.mousePosition.y >= 0.48f * H))
				{
					PlayerPrefs.SetInt("OnLoadLang", 0);
					((GUITexture)changeLMode.GetComponent(typeof(GUITexture))).texture = changeLOffMode;
				}
				else if (!(Event.current.mousePosition.x <= 0.616f * W) && !(Event.current.mousePosition.x >= 0.711f * W) && !(Event.current.mousePosition.y <= 0.396f * H) && !(Event.current.mousePosition.y >= 0.484f * H))
				{
					PlayerPrefs.SetInt("OnLoadLang", 1);
					((GUITexture)changeLMode.GetComponent(typeof(GUITexture))).texture = changeLOnMode;
				}
				// Reflection 0 hides the Map renderer in game and 1 shows it; both are saved.
				if (!(Event.current.mousePosition.x <= 0.326f * W) && !(Event.current.mousePosition.x >= 0.442f * W) && !(Event.current.mousePosition.y <= 0.513f * H) && !(Event.current.mousePosition.y >= 0.567f * H))
				{
					if (!menu)
					{
						reflection(0);
					}
					PlayerPrefs.SetInt("Reflection", 0);
					((GUITexture)changeMMode.GetComponent(typeof(GUITexture))).texture = changeMOffMode;
				}
				else if (!(Event.current.mousePosition.x <= 0.444f * W) && !(Event.current.mousePosition.x >= 0.547f * W) && !(Event.current.mousePosition.y <= 0.499f * H) && !(Event.current.mousePosition.y >= 0.565f * H))
				{
					if (!menu)
					{
						reflection(1);
					}
					PlayerPrefs.SetInt("Reflection", 1);
					((GUITexture)changeMMode.GetComponent(typeof(GUITexture))).texture = changeMOnMode;
				}
			}
			else if (mode == 1)
			{
				// Tab 1 view buttons run left to right as 3D (0), 2D (2) and orthographic (1). The
				// saved OrtoMode number follows that mapping, not the button order.
				if ((Language == "ENG" && !(Event.current.mousePosition.x <= 0.319f * W) && !(Event.current.mousePosition.x >= 0.385f * W) && !(Event.current.mousePosition.y <= 0.213f * H) && Event.current.mousePosition.y < 0.284f * H) || (Language == "RUS" && !(Event.current.mousePosition.x <= 0.452f * W) && !(Event.current.mousePosition.x >= 0.53f * W) && !(Event.current.mousePosition.y <= 0.23f * H) && !(Event.current.mousePosition.y >= 0.294f * H)))
				{
					// Only in game is the scene rebuilt at once; the menu just saves the view for
					// LoadSettings.
					if (!menu)
					{
						changeOrtoMode(0);
					}
					PlayerPrefs.SetInt("OrtoMode", 0);
					((GUITexture)changeMode.GetComponent(typeof(GUITexture))).texture = change3DMode;
				}
				else if ((Language == "ENG" && !(Event.current.mousePosition.x <= 0.388f * W) && !(Event.current.mousePosition.x >= 0.479f * W) && !(Event.current.mousePosition.y <= 0.217f * H) && Event.current.mousePosition.y < 0.291f * H) || (Language == "RUS" && !(Event.current.mousePosition.x <= 0.55f * W) && !(Event.current.mousePosition.x >= 0.626f * W) && !(Event.current.mousePosition.y <= 0.216f * H) && !(Event.current.mousePosition.y >= 0.296f * H)))
				{
					if (!menu)
					{
						changeOrtoMode(2);
					}
					PlayerPrefs.SetInt("OrtoMode", 2);
					((GUITexture)changeMode.GetComponent(typeof(GUITexture))).texture = change2DMode;
				}
				else if ((Language == "ENG" && !(Event.current.mousePosition.x <= 0.485f * W) && !(Event.current.mousePosition.x >= 0.727f * W) && !(Event.current.mousePosition.y <= 0.206f * H) && Event.current.mousePosition.y < 0.289f * H) || (Language == "RUS" && !(Event.current.mousePosition.x <= 0.63f * W) && !(Event.current.mousePosition.x >= 0.877f * W) && !(Event.current.mousePosition.y <= 0.211f * H) && !(Event.current.mousePosition.y >= 0.294f * H)))
				{
					if (!menu)
					{
						changeOrtoMode(1);
					}
					PlayerPrefs.SetInt("OrtoMode", 1);
					((GUITexture)changeMode.GetComponent(typeof(GUITexture))).texture = changeORTOMode;
				}
				// Gyro choices are ignored when LoadSettings or Start has marked the gyroscope as
				// unavailable.
				if (!NoGyro)
				{
					if ((Language == "ENG" && !(Event.current.mousePosition.x <= 0.318f * W) && !(Event.current.mousePosition.x >= 0.433f * W) && !(Event.current.mousePosition.y <= 0.307f * H) && Event.current.mousePosition.y < 0.376f * H) || (Language == "RUS" && !(Event.current.mousePosition.x <= 0.43f * W) && !(Event.current.mousePosition.x >= 0.613f * W) && !(Event.current.mousePosition.y <= 0.308f * H) && !(Event.current.mousePosition.y >= 0.392f * H)))
					{
						// In game the Scriptings flag is set as well as the preference. In the
						// menu the choice is saved only when the device reports a gyroscope.
						if (!menu)
						{
							((Scriptings)GameObject.Find("Script2").GetComponent(typeof(Scriptings))).allowGyro = true;
							PlayerPrefs.SetInt("Gyro", 1);
							((GUITexture)changeRMode.GetComponent(typeof(GUITexture))).texture = changeGYMode;
						}
						else if (SystemInfo.supportsGyroscope)
						{
							PlayerPrefs.SetInt("Gyro", 1);
							((GUITexture)changeRMode.GetComponent(typeof(GUITexture))).texture = changeGYMode;
						}
					}
					else if ((Language == "ENG" && !(Event.current.mousePosition.x <= 0.438f * W) && !(Event.current.mousePosition.x >= 0.596f * W) && !(Event.current.mousePosition.y <= 0.302f * H) && Event.current.mousePosition.y < 0.374f * H) || (Language == "RUS" && !(Event.current.mousePosition.x <= 0.626f * W) && !(Event.current.mousePosition.x >= 0.777f * W) && !(Event.current.mousePosition.y <= 0.317f * H) && !(Event.current.mousePosition.y >= 0.385f * H)))
					{
						if (!menu)
						{
							((Scriptings)GameObject.Find("Script2").GetComponent(typeof(Scriptings))).allowGyro = false;
							PlayerPrefs.SetInt("Gyro", 0);
							((GUITexture)changeRMode.GetComponent(typeof(GUITexture))).texture = changeTOMode;
						}
						else if (SystemInfo.supportsGyroscope)
						{
							PlayerPrefs.SetInt("Gyro", 0);
							((GUITexture)changeRMode.GetComponent(typeof(GUITexture))).texture = changeTOMode;
						}
					}
				}
				// Inverse 1 turns inversion on and 0 turns it off; outside the menu
				// Scriptings.allowInverse is also updated.
				if ((Language == "ENG" && !(Event.current.mousePosition.x <= 0.46f * W) && !(Event.current.mousePosition.x >= 0.555f * W) && !(Event.current.mousePosition.y <= 0.401f * H) && Event.current.mousePosition.y < 0.475f * H) || (Language == "RUS" && !(Event.current.mousePosition.x <= 0.491f * W) && !(Event.current.mousePosition.x >= 0.601f * W) && !(Event.current.mousePosition.y <= 0.414f * H) && !(Event.current.mousePosition.y >= 0.487f * H)))
				{
					if (!menu)
					{
						((Scriptings)GameObject.Find("Script2").GetComponent(typeof(Scriptings))).allowInverse = true;
					}
					PlayerPrefs.SetInt("Inverse", 1);
					((GUITexture)changeIMode.GetComponent(typeof(GUITexture))).texture = changeIOnMode;
				}
				else if ((Language == "ENG" && !(Event.current.mousePosition.x <= 0.582f * W) && !(Event.current.mousePosition.x >= 0.688f * W) && !(Event.current.mousePosition.y <= 0.401f * H) && Event.current.mousePosition.y < 0.477f * H) || (Language == "RUS" && !(Event.current.mousePosition.x <= 0.617f * W) && !(Event.current.mousePosition.x >= 0.745f * W) && !(Event.current.mousePosition.y <= 0.402f * H) && !(Event.current.mousePosition.y >= 0.491f * H)))
				{
					if (!menu)
					{
						((Scriptings)GameObject.Find("Script2").GetComponent(typeof(Scriptings))).allowInverse = false;
					}
					PlayerPrefs.SetInt("Inverse", 0);
					((GUITexture)changeIMode.GetComponent(typeof(GUITexture))).texture = changeIOffMode;
				}
			}
			// Tab strip. The settings checks above have already run against the tab active before
			// this release, so a release here cannot also hit a setting on the newly opened tab.
			if (!(Event.current.mousePosition.x <= 0.095f * W) && !(Event.current.mousePosition.x >= 0.27f * W) && !(Event.current.mousePosition.y <= 0.114f * H) && !(Event.current.mousePosition.y >= 0.197f * H))
			{
				// Switching to tab 0 hides the view, gyro and inverse buttons, swaps in the ANGr
				// background and shows the quality, shadows, load language and reflection buttons.
				// Releasing on the tab already open does nothing.
				if (mode != 0)
				{
					changeMode.SetActive(false);
					changeRMode.SetActive(false);
					changeIMode.SetActive(false);
					((GUITexture)GetComponent(typeof(GUITexture))).texture = ANGr;
					mode = 0;
					changeTMode.SetActive(true);
					changeSMode.SetActive(true);
					changeLMode.SetActive(true);
					changeMMode.SetActive(true);
				}
			}
			else if (!(Event.current.mousePosition.x <= 0.272f * W) && !(Event.current.mousePosition.x >= 0.394f * W) && !(Event.current.mousePosition.y <= 0.114f * H) && !(Event.current.mousePosition.y >= 0.197f * H))
			{
				// Switching to tab 1 is the mirror case: tab 0's buttons are hidden, the ANGa
				// background is shown and the view, gyro and inverse buttons appear.
				if (mode != 1)
				{
					changeTMode.SetActive(false);
					changeSMode.SetActive(false);
					changeLMode.SetActive(false);
					changeMMode.SetActive(false);
					((GUITexture)GetComponent(typeof(GUITexture))).texture = ANGa;
					mode = 1;
					changeMode.SetActive(true);
					changeRMode.SetActive(true);
					changeIMode.SetActive(true);
				}
			}
			// A release inside the OK box closes the panel by deactivating this object. The press
			// does not need to have started on OK.
			if (!(Event.current.mousePosition.x / W < OK.transform.position.x - OK.transform.localScale.x / 2f) && !(Event.current.mousePosition.x / W > OK.transform.position.x + OK.transform.localScale.x / 2f) && !(Event.current.mousePosition.y / H < 1f - OK.transform.position.y - OK.transform.localScale.y / 2f) && !(Event.current.mousePosition.y / H > 1f - OK.transform.position.y + OK.transform.localScale.y / 2f))
			{
				((Component)this).gameObject.SetActive(false);
			}
			// Whatever the release did, a pressed OK button goes back to its released face.
			if ((Object)((GUITexture)OK.GetComponent(typeof(GUITexture))).texture == (Object)OKOn)
			{
				((GUITexture)OK.GetComponent(typeof(GUITexture))).texture = OKOff;
			}
		}
	}
}
