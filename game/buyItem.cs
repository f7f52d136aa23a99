using UnityEngine;

/// <summary>
/// Buy button of the Store panel: a release on it buys the offer that propositions shows, or shows
/// the "already bought" note when the offer is owned.
/// </summary>
public class buyItem : MonoBehaviour
{
	public GameObject propositionsGO;
	public GameObject noteLabel;
	float wi, he;

	void Start()
	{
		wi = Screen.width;
		he = Screen.height;
	}

	void OnGUI()
	{
		if(Event.current.type==EventType.MouseUp)
		if(Event.current.mousePosition.x/wi >= transform.position.x - transform.localScale.x/2
			&& Event.current.mousePosition.x/wi <= transform.position.x + transform.localScale.x/2
				&& Event.current.mousePosition.y/he >= (1-transform.position.y) - transform.localScale.y/2
					&& Event.current.mousePosition.y/he <= (1-transform.position.y) + transform.localScale.y/2)
		{
			string id = propositionsGO.GetComponent<propositions>().purchaseID;
			// The key that the scripts read for the offer: ad removal is "NoAds", the model pack
			// its own ID.
			string key = id == "no_ads" ? "NoAds" : id;
			if(PlayerPrefs.GetInt(key, 0)==1)
				noteLabel.GetComponent<NoteLabel>().show = true;
			else if(Billing.Purchase(id))
				PlayerPrefs.SetInt(key, 1);
		}
	}
}
