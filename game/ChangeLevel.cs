/*
 * Start goes straight to another scene chosen by change. 0 opens the language menu when OnLoadLang
 * is 1 or unset and the menu otherwise; 1 and 2 open maps.
 */
using UnityEngine;

public class ChangeLevel : MonoBehaviour

{
	public int change;
	
	void Start()
        
	{
         
		// Any other value loads nothing.
		if(change==0)
		{
                     if (PlayerPrefs.GetInt("OnLoadLang",1) == 1)
                        Application.LoadLevel("menuLANGUAGE");
                    else
                        Application.LoadLevel("menu");
        }
             else if(change==1)
            Application.LoadLevel("StandartMap");
        else if(change==2)
			
		Application.LoadLevel("StandartMap2");

                       

		}
	
	
}
