/*
 * Runs the main menu. At start it shows one of five scene objects picked at random, applies the
 * saved language, and tells the tutorial and customization components to localize. OnGUI hit-tests
 * each click against every button's screen rectangle. A hit opens the matching panel and records
 * it in modeBut, which blocks further menu clicks until it is back at -1. Custom's _Custom flag
 * and the tutorial's _tutorial flag also block clicks, and Custom in turn waits for modeBut to be
 * -1, so only one of these overlays acts at a time.
 */
using System;
using UnityEngine;

public class AnimationMenu : MonoBehaviour


{
	public string Language;
	/// <summary>
	/// SPS, NZH and OS hold the English panels until setLang swaps in their RUS counterparts, so
	/// every later click opens the panel for the current language.
	/// </summary>
	public GameObject SPS, NZH, SPS_RUS, NZH_RUS, CP, OS, OS_RUS, TwoPlayers, Settings, Quit;
	public float touchX, touchY;
	/// <summary>
	/// -1 means no panel is open; a click sets 0 for two players, 1 for one player and 2 for
	/// settings.
	/// </summary>
	public int modeBut=-1;
	public GameObject tutorBut;
	/// <summary>
	/// optionsEnabled marks that the settings panel was opened from here, so Update knows to watch
	/// for it closing.
	/// </summary>
	bool optionsEnabled, options;
	/// <summary>
	/// Screen size captured in Start; the click hit tests divide by these values.
	/// </summary>
	float wi, he;
	
       
	public void setLang(string language)
	{
		// Any value other than "RUS" or "ENG" enables no labels and keeps the English panel
		// references.
		if(language=="RUS")
		{ 
		
		GameObject.Find("OnePlayer/TextRUS").GetComponent<GUIText>().enabled=true;
		GameObject.Find("TwoPlayers/TextRUS").GetComponent<GUIText>().enabled=true;
		GameObject.Find("Settings/TextRUS").GetComponent<GUIText>().enabled=true;
		GameObject.Find("Quit/TextRUS").GetComponent<GUIText>().enabled=true;
		tutorBut.GetComponent<GUITexture>().texture = tutorBut.GetComponent<tutorial>().tutorOffRUS;
		GameObject.Find("CUSTOMRUS").GetComponent<GUITexture>().enabled=true;
		OS=OS_RUS; 
		SPS = SPS_RUS; 
		NZH = NZH_RUS;
		}
		else if(language=="ENG")
		{
		GameObject.Find("OnePlayer/Text").GetComponent<GUIText>().enabled=true;
		GameObject.Find("TwoPlayers/Text").GetComponent<GUIText>().enabled=true;
		GameObject.Find("Settings/Text").GetComponent<GUIText>().enabled=true;
		GameObject.Find("Quit/Text").GetComponent<GUIText>().enabled=true;
		tutorBut.GetComponent<GUITexture>().texture = tutorBut.GetComponent<tutorial>().tutorOff;
		GameObject.Find("CUSTOMENG").GetComponent<GUITexture>().enabled=true;
		}
	}
	
	void Start()
	{
	wi =Screen.width;
        he = Screen.height;
		// The int overload of Random.Range excludes its upper bound, so this looks up an object
		// named "0" to "4".
		GameObject.Find(((int)(UnityEngine.Random.Range(0,5))).ToString()).GetComponent<Renderer>().enabled=true;
		
		// A stored value other than 0 or 1 leaves Language as set in the Inspector, and then
		// neither setLang branch runs.
		if(PlayerPrefs.GetInt("Language",0)==0)
			Language="ENG";
		else if(PlayerPrefs.GetInt("Language",0)==1)
			Language="RUS";
		if(Language=="RUS")
			setLang("RUS");
		else if(Language=="ENG")
			setLang("ENG");
		
		// Both components read the language preference themselves; Custom needs this call to pick
		// the button it hit-tests.
		tutorBut.GetComponent<tutorial>().setLang();
		GameObject.Find("Custom").GetComponent<Custom>().setLang();
		
	}
	
	void Update()
	{
		
		// Once the settings panel has been deactivated elsewhere, resetting modeBut lets the menu
		// take clicks again; only the settings panel is watched this way.
		if(optionsEnabled && !OS.active)
		{
			optionsEnabled = false;
			modeBut = -1;
		}
		// Turns CP by 3 degrees per second around its Y axis, independent of frame rate.
		CP.transform.Rotate(0, -3*Time.deltaTime,0);
	}
        
        
        
        
        void OnGUI()
	{
		// Buttons react on release, and not at all while the tutorial is running.
		if(Event.current.type==EventType.MouseUp && !tutorBut.GetComponent<tutorial>()._tutorial)
		{ 
            
			GameObject button = null;
                  
            button = GameObject.Find("Quit");
			// The mouse x divided by the screen width must lie within the button's x position plus
			// or minus half its scale. The y test is flipped because GUI mouse y grows downward.
			// Example: position (0.5, 0.3) and scale (0.2, 0.1) on a 1000 by 800 screen accept x
			// from 400 to 600 pixels and y from 520 to 600 pixels.
			if(Event.current.mousePosition.x/wi >= button.transform.position.x - button.transform.localScale.x/2)
			if(Event.current.mousePosition.x/wi <= button.transform.position.x + button.transform.localScale.x/2)
            if(Event.current.mousePosition.y/he >= (1-button.transform.position.y) - button.transform.localScale.y/2)
            if(Event.current.mousePosition.y/he <= (1-button.transform.position.y) + button.transform.localScale.y/2)
            if (modeBut==-1 && !GameObject.Find("Custom").GetComponent<Custom>()._Custom)
                Application.Quit();
                

		// Quit is tested first. Each later button needs modeBut == -1, so once one button opens a
		// panel, the remaining checks in the same click do nothing.
		button = GameObject.Find("TwoPlayers");
		if(Event.current.mousePosition.x/wi >= button.transform.position.x - button.transform.localScale.x/2)
		if(Event.current.mousePosition.x/wi <= button.transform.position.x + button.transform.localScale.x/2)
            if(Event.current.mousePosition.y/he >= (1-button.transform.position.y) - button.transform.localScale.y/2)
            if(Event.current.mousePosition.y/he <= (1-button.transform.position.y) + button.transform.localScale.y/2)
                
			{
	if(modeBut==-1 && !GameObject.Find("Custom").GetComponent<Custom>()._Custom){
	                   NZH.SetActive(true);
                                

	                    NZH.GetComponent<settingsForTP>().line1.SetActive(true);
	                    NZH.GetComponent<settingsForTP>().line2.SetActive(true);
                           
                modeBut = 0;
                        }
			}
		button = GameObject.Find("OnePlayer");
		if(Event.current.mousePosition.x/wi >= button.transform.position.x - button.transform.localScale.x/2)
		if(Event.current.mousePosition.x/wi <= button.transform.position.x + button.transform.localScale.x/2)
            if(Event.current.mousePosition.y/he >= (1-button.transform.position.y) - button.transform.localScale.y/2)
            if(Event.current.mousePosition.y/he <= (1-button.transform.position.y) + button.transform.localScale.y/2)
		{	
			if(modeBut==-1 && !GameObject.Find("Custom").GetComponent<Custom>()._Custom){
                            SPS.SetActive(true);

                          SPS.GetComponent<settingsForAI>().line1.SetActive(true);
                           SPS.GetComponent<settingsForAI>().line2.SetActive(true);
                            SPS.GetComponent<settingsForAI>().line3.SetActive(true);
                            
                        modeBut = 1;
                        }
		}

		button = GameObject.Find("Settings");
                if(Event.current.mousePosition.x/wi >= button.transform.position.x - button.transform.localScale.x/2)
		if(Event.current.mousePosition.x/wi <= button.transform.position.x + button.transform.localScale.x/2)
            if(Event.current.mousePosition.y/he >= (1-button.transform.position.y) - button.transform.localScale.y/2)
            if(Event.current.mousePosition.y/he <= (1-button.transform.position.y) + button.transform.localScale.y/2)
				
               
                        
                        {
                if(modeBut==-1 && !GameObject.Find("Custom").GetComponent<Custom>()._Custom){
                                              OS.SetActive(true);
                                            modeBut = 2;
                                            optionsEnabled = true;
                            }
                            
                        }

	}
}
}
