/*
 * Every frame, fills the store panel under TEX with the offer chosen by tagID and toShowIndex, and
 * records that offer's purchaseID. Tags 0 and 1 write English or Russian text, depending on the
 * "Language" preference. Tag 2 clears the panel's GUITexture instead.
 */
using UnityEngine;

[System.Serializable]
public class propositions: MonoBehaviour
{
	/// <summary>
	/// For tags 0 and 1, TEX needs children named Name, Category and Description, each with a
	/// GUIText.
	/// </summary>
	public GameObject TEX;
	public int tagID = 1;
	public int toShowIndex;
	/// <summary>
	/// Stays empty until tag 0 or 1 shows entry 0; tag 2 never sets it.
	/// </summary>
	public string purchaseID = string.Empty;

	public virtual void Update() 
	{
		// A tagID outside 0 to 2 changes nothing.
		if(tagID == 0)
		{
			switch(toShowIndex)
			{
				case 0:
					// Language 0 means English and 1 means Russian. Any other value leaves the
					// texts unchanged, but purchaseID below is still set.
					if(PlayerPrefs.GetInt("Language", 0) == 0)
					{
						((GUIText)TEX.transform.Find("Name").GetComponent(typeof(GUIText))).text = "ADVANCED";
						((GUIText)TEX.transform.Find("Category").GetComponent(typeof(GUIText))).text = "MODEL PACK";
						((GUIText)TEX.transform.Find("Description").GetComponent(typeof(GUIText))).text = "Advanced model pack\nthat includes all of\npieces.";
					}
					else if(PlayerPrefs.GetInt("Language", 0) == 1)
					{
						((GUIText)TEX.transform.Find("Name").GetComponent(typeof(GUIText))).text = "УЛУЧШЕННЫЙ";
						((GUIText)TEX.transform.Find("Category").GetComponent(typeof(GUIText))).text = "ПАКЕТ МОДЕЛЕЙ";
						((GUIText)TEX.transform.Find("Description").GetComponent(typeof(GUIText))).text = "Улучшенный пакет\nмоделей, вкючающий\nв себя все фигуры!";
					}
					purchaseID = "models_advanced";
					break;

				default:
					// An index such as 3 is reset here, so entry 0 appears on the next Update.
					toShowIndex=0;
					break;
			}
		}
		else if(tagID == 1)
		{
			switch(toShowIndex)
			{
				case 0:
					if(PlayerPrefs.GetInt("Language", 0) == 0)
					{
						((GUIText)TEX.transform.Find("Name").GetComponent(typeof(GUIText))).text = "NO ADS";
						((GUIText)TEX.transform.Find("Category").GetComponent(typeof(GUIText))).text = "MODIFICATIONS";
						((GUIText)TEX.transform.Find("Description").GetComponent(typeof(GUIText))).text = "Delete all ads that\nincluded in game!\nOnly for 0.99$!";
					}
					else if(PlayerPrefs.GetInt("Language", 0) == 1)
					{
						((GUIText)TEX.transform.Find("Name").GetComponent(typeof(GUIText))).text = "БЕЗ РЕКЛАМЫ";
						((GUIText)TEX.transform.Find("Category").GetComponent(typeof(GUIText))).text = "МОДИФИКАЦИИ";
						((GUIText)TEX.transform.Find("Description").GetComponent(typeof(GUIText))).text = "Уберите всю рекламу\nиз игры!\nВсего 0.99$!!";
					}
					purchaseID = "no_ads";
					break;

				default:
					toShowIndex=0;
					break;
			}
		}
		else if(tagID == 2)
		{
			switch(toShowIndex)
			{
				default:
					((GUITexture)TEX.GetComponent(typeof(GUITexture))).texture = null;
					toShowIndex=0;
					break;
			}
		}
	}

	public virtual void OnGUI() {}
}
