using UnityEngine;

/// <summary>
/// Tutorial button of the main menu: a release on it opens the tutorial panel while no menu panel
/// is open, and a release on it while the tutorial is open closes it. AnimationMenu and Custom
/// ignore clicks while _tutorial is set.
/// </summary>
public class tutorial : MonoBehaviour
{
	public bool _tutorial;
	public Texture2D tutorOff, tutorOn, tutorOffRUS, tutorOnRUS;
	public GameObject panel;
	float wi, he;

	void Start()
	{
		wi = Screen.width;
		he = Screen.height;
	}

	/// <summary>
	/// Language 1 swaps in the Russian textures, as Custom.setLang does.
	/// </summary>
	public void setLang()
	{
		if(PlayerPrefs.GetInt("Language", 0)==1)
		{
			tutorOff = tutorOffRUS;
			tutorOn = tutorOnRUS;
		}
	}

	void OnGUI()
	{
		if(Event.current.type==EventType.MouseUp)
		if(Event.current.mousePosition.x/wi >= transform.position.x - transform.localScale.x/2
			&& Event.current.mousePosition.x/wi <= transform.position.x + transform.localScale.x/2
				&& Event.current.mousePosition.y/he >= (1-transform.position.y) - transform.localScale.y/2
					&& Event.current.mousePosition.y/he <= (1-transform.position.y) + transform.localScale.y/2)
		{
			if(_tutorial)
			{
				_tutorial = false;
				panel.SetActive(false);
				GetComponent<GUITexture>().texture = tutorOff;
			}
			else if(GameObject.Find("Desk").GetComponent<AnimationMenu>().modeBut==-1 && !GameObject.Find("Custom").GetComponent<Custom>()._Custom)
			{
				_tutorial = true;
				panel.SetActive(true);
				GetComponent<GUITexture>().texture = tutorOn;
			}
		}
	}
}
