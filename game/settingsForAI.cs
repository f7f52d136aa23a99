using UnityEngine;

/// <summary>
/// One Player panel: AnimationMenu shows its slider lines (strength, clock, first-move time). A
/// release on play stores the game type and opens the game by activating loadLevel, an object
/// that holds ChangeLevel.
/// </summary>
public class settingsForAI : MonoBehaviour
{
	public GameObject line1, line2, line3;
	public GameObject play;
	public GameObject loadLevel;
	/// <summary>
	/// Read by Scriptings as "GameType": 1 against the computer, anything else two players.
	/// </summary>
	public int gameType = 1;
	float wi, he;

	void Start()
	{
		wi = Screen.width;
		he = Screen.height;
	}

	void OnGUI()
	{
		if(Event.current.type==EventType.MouseUp)
		if(Event.current.mousePosition.x/wi >= play.transform.position.x - play.transform.localScale.x/2
			&& Event.current.mousePosition.x/wi <= play.transform.position.x + play.transform.localScale.x/2
				&& Event.current.mousePosition.y/he >= (1-play.transform.position.y) - play.transform.localScale.y/2
					&& Event.current.mousePosition.y/he <= (1-play.transform.position.y) + play.transform.localScale.y/2)
		{
			PlayerPrefs.SetInt("GameType", gameType);
			loadLevel.SetActive(true);
		}
	}
}
