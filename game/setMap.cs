using UnityEngine;

[System.Serializable]
public class setMap : MonoBehaviour
{
    public GameObject obj1;

	public GameObject obj2;

	public GameObject obj3;

	public GameObject obj4;

	public GameObject obj5;

	public GameObject lastObj;

	public float W;

	public float H;

	/// <summary>
	/// Shows only the saved option's highlight, and relies on the other four starting disabled.
	/// </summary>
	public virtual void Start()
	{
		W = Screen.width;
		H = Screen.height;
		// A stored value outside 0–4 leaves lastObj as assigned in the Inspector, and that object
		// is the one shown.
		int mapIndex = PlayerPrefs.GetInt("TextureMap", 0);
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
		lastObj.GetComponent<GUITexture>().enabled = true;
	}

	public virtual void OnGUI()
	{
		if (Event.current.type == EventType.MouseDown)
		{
			Vector2 mousePosition = Event.current.mousePosition;
			// Hit areas are fractions of the screen size cached in Start, so a resolution change
			// after Start leaves them stale. Event.mousePosition has y growing downward, so
			// 0.605–0.715 of H is a band below mid-screen. Each test is the negation of "strictly
			// inside", so points on an edge count as outside.
			if (mousePosition.x <= 0.072f * W || mousePosition.x >= 0.163f * W || mousePosition.y <= 0.605f * H || mousePosition.y >= 0.715f * H)
			{
				if (mousePosition.x <= 0.178f * W || mousePosition.x >= 0.267f * W || mousePosition.y <= 0.606f * H || mousePosition.y >= 0.715f * H)
				{
					if (mousePosition.x <= 0.284f * W || mousePosition.x >= 0.374f * W || mousePosition.y <= 0.606f * H || mousePosition.y >= 0.715f * H)
					{
						if (mousePosition.x <= 0.39f * W || mousePosition.x >= 0.48f * W || mousePosition.y <= 0.606f * H || mousePosition.y >= 0.715f * H)
						{
							// Only this innermost test is written as "inside"; a click outside all
							// five areas changes nothing.
							if (!(mousePosition.x <= 0.496f * W) && !(mousePosition.x >= 0.586f * W) && !(mousePosition.y <= 0.606f * H) && !(mousePosition.y >= 0.715f * H))
							{
								// The saved index matches the order Start reads back: 0 for obj1
								// through 4 for obj5.
								PlayerPrefs.SetInt("TextureMap", 4);
								lastObj.GetComponent<GUITexture>().enabled = false;
								obj5.GetComponent<GUITexture>().enabled = true;
								// Remembering the shown object lets the next click hide exactly
								// one highlight.
								lastObj = obj5;
							}
						}
						else
						{
							PlayerPrefs.SetInt("TextureMap", 3);
							lastObj.GetComponent<GUITexture>().enabled = false;
							obj4.GetComponent<GUITexture>().enabled = true;
							lastObj = obj4;
						}
					}
					else
					{
						PlayerPrefs.SetInt("TextureMap", 2);
						lastObj.GetComponent<GUITexture>().enabled = false;
						obj3.GetComponent<GUITexture>().enabled = true;
						lastObj = obj3;
					}
				}
				else
				{
					PlayerPrefs.SetInt("TextureMap", 1);
					lastObj.GetComponent<GUITexture>().enabled = false;
					obj2.GetComponent<GUITexture>().enabled = true;
					lastObj = obj2;
				}
			}
			else
			{
				PlayerPrefs.SetInt("TextureMap", 0);
				lastObj.GetComponent<GUITexture>().enabled = false;
				obj1.GetComponent<GUITexture>().enabled = true;
				lastObj = obj1;
			}
		}
	}

	public virtual void Main()
	{
	}
}
