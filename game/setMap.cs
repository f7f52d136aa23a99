/// <summary>
/// Lets the player pick one of five map textures by clicking screen regions, and remembers the pick
/// in PlayerPrefs under "TextureMap". Start reads the stored index and shows the GUITexture of the
/// matching object. OnGUI tests each mouse-down against five rectangles sized as fractions of the
/// screen, saves the hit index and moves the visible texture to that object. lastObj holds the
/// object currently shown and is shared by both methods.
/// </summary>
[System.Serializable]
public class setMap : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject obj1;

	public UnityEngine.GameObject obj2;

	public UnityEngine.GameObject obj3;

	public UnityEngine.GameObject obj4;

	public UnityEngine.GameObject obj5;

	public UnityEngine.GameObject lastObj;

	/// <summary>
	/// W and H are read once in Start, so the click rectangles keep the screen size from that
	/// moment.
	/// </summary>
	public float W;

	public float H;

	public virtual void Start()
	{
		W = UnityEngine.Screen.width;
		H = UnityEngine.Screen.height;
		// Only values 0 to 4 reassign lastObj; any other stored value leaves its serialized value
		// in place.
		int mapIndex = UnityEngine.PlayerPrefs.GetInt("TextureMap", 0);
		if (mapIndex == 0)
		{
			lastObj = obj1;
		}
		else if (mapIndex == 1)
		{
			lastObj = obj2;
		}
		else if (mapIndex == 2)
		{
			lastObj = obj3;
		}
		else if (mapIndex == 3)
		{
			lastObj = obj4;
		}
		else if (mapIndex == 4)
		{
			lastObj = obj5;
		}
		((UnityEngine.GUITexture)lastObj.GetComponent(typeof(UnityEngine.GUITexture))).enabled = true;
	}

	public virtual void OnGUI()
	{
		if (UnityEngine.Event.current.type == UnityEngine.EventType.MouseDown)
		{
			UnityEngine.Vector2 mousePosition = UnityEngine.Event.current.mousePosition;
			// Each test is true when the click is outside a rectangle, so an else branch means
			// inside. On a 1000x800 screen the first rectangle spans x 72 to 163 and y 484 to 572,
			// with y counted from the top.
			if (mousePosition.x <= 0.072f * W || mousePosition.x >= 0.163f * W || mousePosition.y <= 0.605f * H || mousePosition.y >= 0.715f * H)
			{
				if (mousePosition.x <= 0.178f * W || mousePosition.x >= 0.267f * W || mousePosition.y <= 0.606f * H || mousePosition.y >= 0.715f * H)
				{
					if (mousePosition.x <= 0.284f * W || mousePosition.x >= 0.374f * W || mousePosition.y <= 0.606f * H || mousePosition.y >= 0.715f * H)
					{
						if (mousePosition.x <= 0.39f * W || mousePosition.x >= 0.48f * W || mousePosition.y <= 0.606f * H || mousePosition.y >= 0.715f * H)
						{
							// A click outside all five rectangles changes nothing.
							if (!(mousePosition.x <= 0.496f * W) && !(mousePosition.x >= 0.586f * W) && !(mousePosition.y <= 0.606f * H) && !(mousePosition.y >= 0.715f * H))
							{
								UnityEngine.PlayerPrefs.SetInt("TextureMap", 4);
								((UnityEngine.GUITexture)lastObj.GetComponent(typeof(UnityEngine.GUITexture))).enabled = false;
								((UnityEngine.GUITexture)obj5.GetComponent(typeof(UnityEngine.GUITexture))).enabled = true;
								lastObj = obj5;
							}
						}
						else
						{
							UnityEngine.PlayerPrefs.SetInt("TextureMap", 3);
							((UnityEngine.GUITexture)lastObj.GetComponent(typeof(UnityEngine.GUITexture))).enabled = false;
							((UnityEngine.GUITexture)obj4.GetComponent(typeof(UnityEngine.GUITexture))).enabled = true;
							lastObj = obj4;
						}
					}
					else
					{
						UnityEngine.PlayerPrefs.SetInt("TextureMap", 2);
						((UnityEngine.GUITexture)lastObj.GetComponent(typeof(UnityEngine.GUITexture))).enabled = false;
						((UnityEngine.GUITexture)obj3.GetComponent(typeof(UnityEngine.GUITexture))).enabled = true;
						lastObj = obj3;
					}
				}
				else
				{
					UnityEngine.PlayerPrefs.SetInt("TextureMap", 1);
					((UnityEngine.GUITexture)lastObj.GetComponent(typeof(UnityEngine.GUITexture))).enabled = false;
					((UnityEngine.GUITexture)obj2.GetComponent(typeof(UnityEngine.GUITexture))).enabled = true;
					lastObj = obj2;
				}
			}
			else
			{
				// Disabling lastObj before enabling the new object keeps a re-clicked choice
				// visible.
				UnityEngine.PlayerPrefs.SetInt("TextureMap", 0);
				((UnityEngine.GUITexture)lastObj.GetComponent(typeof(UnityEngine.GUITexture))).enabled = false;
				((UnityEngine.GUITexture)obj1.GetComponent(typeof(UnityEngine.GUITexture))).enabled = true;
				lastObj = obj1;
			}
		}
	}

	public virtual void Main()
	{
	}
}
