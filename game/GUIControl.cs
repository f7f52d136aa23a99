/*
 * Turns one-frame request flags into shown dialogs. Other code sets Save, Load, Succ or Fail, and
 * the next Update activates the matching object, sets Show on its component and clears the flag.
 */
using UnityEngine;

public class GUIControl : MonoBehaviour

{
	public bool Save;
	public GameObject SaveObj, SaveObjRUS;
	public bool Succ;
	public GameObject SuccObj, SuccObjRUS;
	public bool Fail;
	public GameObject FailObj, FailObjRUS;
	public bool Load;
	public GameObject LoadObj, LoadObjRUS;
	
	/// <summary>
	/// Only "RUS" changes anything, swapping all four dialog references to their Russian objects.
	/// </summary>
	public void setLanguage(string lang)
	{if(lang=="RUS")
	{
	SaveObj = SaveObjRUS;SuccObj = SuccObjRUS;FailObj = FailObjRUS;LoadObj = LoadObjRUS;
	}
	}
	
	public void Update()
	{
		
		// Clearing each flag after handling it means one request shows its dialog once; Succ and
		// Fail share the SFGUI component type.
		if(Save)
			{
	SaveObj.SetActive(true);
			SaveObj.GetComponent<SGUI>().Show = true;
			Save = false;
		}
		if(Load)
			{
	LoadObj.SetActive(true);
			LoadObj.GetComponent<LGUI>().Show = true;
			Load = false;
		}
		if(Succ)
			{
			SuccObj.SetActive(true);
			SuccObj.GetComponent<SFGUI>().Show = true;
			Succ = false;
		}
		if(Fail)
			{
		FailObj.SetActive(true);
			FailObj.GetComponent<SFGUI>().Show = true;
			Fail = false;
		}
	}
}
