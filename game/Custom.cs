/*
 * Runs the customization overlay that opens from the main menu. While it is closed, a press and
 * release on the localized CUSTOM button opens it by activating j and setting _Custom. While it is
 * open, presses pick one of three tabs, choose white or black, or press OK, whose release closes
 * it again. OnGUI only changes CurrentMode; Update applies the mode by swapping tab textures and
 * activating the matching tab panel. Both states require the main menu's modeBut to be -1, and
 * AnimationMenu ignores its own buttons while _Custom is set.
 */
using UnityEngine;

public class Custom : MonoBehaviour

{
    public GameObject tutorBut;

	public GameObject StyleActivity, MODActivity, StoreActivity;
	public GameObject cameraModel;
	public Material white_rook_scaled_h1, black_rook_scaled_a8;
	public GameObject line1, line2, line3;
	public Texture2D whiteOff, whiteOn, whiteOffRUS, whiteOnRUS;
	public GameObject white;
	public Texture2D blackOff, blackOn, blackOffRUS, blackOnRUS;
	public GameObject black;
	
	
	/// <summary>
	/// True when white is selected; a colour press changes anything only when it flips this.
	/// </summary>
	public bool _white;
	
	/// <summary>
	/// Normal and pressed textures of the open button; setLang swaps in the RUS pair.
	/// </summary>
	public Texture2D texOn, texOff, texOffRUS, texOnRUS;
	public GameObject nowBut;
	
	public Texture2D OKoff, OKon;
	public GameObject OK;
	
	public Texture2D StyleOff, StyleOn, MODOff, MODOn, StoreOff, StoreOn;
	public GameObject Style, MOD, Store;
	/// <summary>
	/// 0 selects Style, 1 MOD and 2 Store; Update does nothing for other values.
	/// </summary>
	public int CurrentMode;
	public float wi, he;
	public GameObject j;
	/// <summary>
	/// True while the overlay is open.
	/// </summary>
	public bool _Custom;
	
	void Start()
	{
		wi = Screen.width;
		he = Screen.height;
		// Starts with white selected, with matching textures and material, and has each of the
		// three pointers load its bar.
		_white = true;
		white.GetComponent<GUITexture>().texture = whiteOn;
		black.GetComponent<GUITexture>().texture = blackOff;
		cameraModel.GetComponent<Renderer>().material = white_rook_scaled_h1;
		line1.transform.Find("pointer").GetComponent<LinePointer4RGB0>().LoadBar();
		line2.transform.Find("pointer").GetComponent<LinePointer4RGB0>().LoadBar();
		line3.transform.Find("pointer").GetComponent<LinePointer4RGB0>().LoadBar();
	}
	
	/// <summary>
	/// OnGUI hit-tests nowBut, and Start does not set it, so this must run first;
	/// AnimationMenu.Start calls it. A stored language other than 0 or 1 leaves nowBut unset.
	/// </summary>
	public void setLang()
	{
		if(PlayerPrefs.GetInt("Language", 0)==0)
		nowBut = GameObject.Find("CUSTOMENG").gameObject;
		else if(PlayerPrefs.GetInt("Language", 0)==1)
		{
			// Replacing the English fields, not only the shown textures, keeps later presses and
			// colour toggles on the Russian images.
			texOff = texOffRUS;
			texOn = texOnRUS;
			nowBut = GameObject.Find("CUSTOMRUS").gameObject;
			
			StyleActivity.transform.Find("txt").GetComponent<GUIText>().text="ЦВЕТ:";
			white.GetComponent<GUITexture>().texture = whiteOnRUS;
			whiteOn = whiteOnRUS;whiteOff = whiteOffRUS;
			black.GetComponent<GUITexture>().texture=blackOffRUS;
			blackOn = blackOnRUS;blackOff = blackOffRUS;
			MODActivity.GetComponent<PartControlMOD>().setLang();
			StoreActivity.GetComponent<PartControl>().setLang();
		}
	}
	
	void Update()
	{
		// Each case compares the current tab texture first, so the swap runs once per mode change
		// rather than every frame.
		switch(CurrentMode)
		{
			case(0):if(Style.GetComponent<GUITexture>().texture!=StyleOn)
					{
					    Style.GetComponent<GUITexture>().texture=StyleOn;
						MOD.GetComponent<GUITexture>().texture=MODOff;
						Store.GetComponent<GUITexture>().texture=StoreOff;
						MODActivity.SetActive(false);
						StoreActivity.SetActive(false);
						StyleActivity.SetActive(true);
					}
					break;
			case(1):if(MOD.GetComponent<GUITexture>().texture!=MODOn)
					{
					    Style.GetComponent<GUITexture>().texture=StyleOff;
						MOD.GetComponent<GUITexture>().texture=MODOn;
						Store.GetComponent<GUITexture>().texture=StoreOff;
						StyleActivity.SetActive(false);
						StoreActivity.SetActive(false);
						MODActivity.SetActive(true);
					}
					break;
			case(2):if(Store.GetComponent<GUITexture>().texture!=StoreOn)
					{
					    Style.GetComponent<GUITexture>().texture=StyleOff;
						MOD.GetComponent<GUITexture>().texture=MODOff;
						Store.GetComponent<GUITexture>().texture=StoreOn;
						StyleActivity.SetActive(false);
						MODActivity.SetActive(false);
						StoreActivity.SetActive(true);
					}
					break;
		}
	}
	
	void OnGUI()
	{ 
	
	// Nothing reacts while the tutorial runs, or while the main menu has a panel open (modeBut
	// other than -1).
	if(!tutorBut.GetComponent<tutorial>()._tutorial)
		if(!_Custom && (GameObject.Find("Desk").GetComponent<AnimationMenu>().modeBut==-1))
		{
		 if(Event.current.type==EventType.MouseDown)
		{
			// A press on the button shows the pressed texture; a press elsewhere restores the
			// normal one.
			if(Event.current.mousePosition.x/wi >= nowBut.transform.position.x - nowBut.transform.localScale.x/2
				&& Event.current.mousePosition.x/wi <= nowBut.transform.position.x + nowBut.transform.localScale.x/2
					&& Event.current.mousePosition.y/he >= (1-nowBut.transform.position.y) - nowBut.transform.localScale.y/2
						&& Event.current.mousePosition.y/he <= (1-nowBut.transform.position.y) + nowBut.transform.localScale.y/2)
						
						{
						nowBut.GetComponent<GUITexture>().texture=texOn;
						}
			else
						if(nowBut.GetComponent<GUITexture>().texture!=texOff)
						nowBut.GetComponent<GUITexture>().texture=texOff;
		}
		else if(Event.current.type==EventType.MouseUp)
		{
			// Only a release over the button opens the overlay, so pressing and sliding off
			// cancels it.
			if(Event.current.mousePosition.x/wi >= nowBut.transform.position.x - nowBut.transform.localScale.x/2
				&& Event.current.mousePosition.x/wi <= nowBut.transform.position.x + nowBut.transform.localScale.x/2
					&& Event.current.mousePosition.y/he >= (1-nowBut.transform.position.y) - nowBut.transform.localScale.y/2
						&& Event.current.mousePosition.y/he <= (1-nowBut.transform.position.y) + nowBut.transform.localScale.y/2)
						{
						nowBut.GetComponent<GUITexture>().texture=texOff;
						j.SetActive(true);
						_Custom=true;
						}
			else
						if(nowBut.GetComponent<GUITexture>().texture!=texOff)
						nowBut.GetComponent<GUITexture>().texture=texOff;
		}
		}
		

		else if(_Custom && (GameObject.Find("Desk").GetComponent<AnimationMenu>().modeBut==-1))
		{ if(Event.current.type==EventType.MouseDown)
		{
			// The tests form one chain in this order: OK, the three tabs, white, black. The first
			// hit wins, and only a press on none of them resets the OK texture.
			if(Event.current.mousePosition.x/wi >= OK.transform.position.x - OK.transform.localScale.x/2
				&& Event.current.mousePosition.x/wi <= OK.transform.position.x + OK.transform.localScale.x/2
					&& Event.current.mousePosition.y/he >= (1-OK.transform.position.y) - OK.transform.localScale.y/2
						&& Event.current.mousePosition.y/he <= (1-OK.transform.position.y) + OK.transform.localScale.y/2)
						{
						OK.GetComponent<GUITexture>().texture=OKon;
						}
			else
					if(Event.current.mousePosition.x/wi >= Style.transform.position.x - Style.transform.localScale.x/2
						&& Event.current.mousePosition.x/wi <= Style.transform.position.x + Style.transform.localScale.x/2
							&& Event.current.mousePosition.y/he >= (1-Style.transform.position.y) - Style.transform.localScale.y/2
								&& Event.current.mousePosition.y/he <= (1-Style.transform.position.y) + Style.transform.localScale.y/2)
								{
								CurrentMode=0;
								}
			else
					if(Event.current.mousePosition.x/wi >= MOD.transform.position.x - MOD.transform.localScale.x/2
						&& Event.current.mousePosition.x/wi <= MOD.transform.position.x + MOD.transform.localScale.x/2
							&& Event.current.mousePosition.y/he >= (1-MOD.transform.position.y) - MOD.transform.localScale.y/2
								&& Event.current.mousePosition.y/he <= (1-MOD.transform.position.y) + MOD.transform.localScale.y/2)
								{
								CurrentMode=1;
								}
			else
					if(Event.current.mousePosition.x/wi >= Store.transform.position.x - Store.transform.localScale.x/2
						&& Event.current.mousePosition.x/wi <= Store.transform.position.x + Store.transform.localScale.x/2
							&& Event.current.mousePosition.y/he >= (1-Store.transform.position.y) - Store.transform.localScale.y/2
								&& Event.current.mousePosition.y/he <= (1-Store.transform.position.y) + Store.transform.localScale.y/2)
								{
								CurrentMode=2;
								}
								
								
			else
			if(Event.current.mousePosition.x/wi >= white.transform.position.x - white.transform.localScale.x/2
				&& Event.current.mousePosition.x/wi <= white.transform.position.x + white.transform.localScale.x/2
					&& Event.current.mousePosition.y/he >= (1-white.transform.position.y) - white.transform.localScale.y/2
						&& Event.current.mousePosition.y/he <= (1-white.transform.position.y) + white.transform.localScale.y/2)
						{
						
						// Pressing the colour already selected changes nothing.
						if(!_white)
							{
							_white = true;
							white.GetComponent<GUITexture>().texture=whiteOn;
							black.GetComponent<GUITexture>().texture=blackOff;
							// Switching colour swaps the preview model's material, then has each
							// of the three pointers reload its bar.
							cameraModel.GetComponent<Renderer>().material = white_rook_scaled_h1;
							
							line1.transform.Find("pointer").GetComponent<LinePointer4RGB0>().LoadBar();
							line2.transform.Find("pointer").GetComponent<LinePointer4RGB0>().LoadBar();
							line3.transform.Find("pointer").GetComponent<LinePointer4RGB0>().LoadBar();
							}
						}else
						if(Event.current.mousePosition.x/wi >= black.transform.position.x - black.transform.localScale.x/2
						
							&& Event.current.mousePosition.x/wi <= black.transform.position.x + black.transform.localScale.x/2
								
								&& Event.current.mousePosition.y/he >= (1-black.transform.position.y) - black.transform.localScale.y/2
									
									&& Event.current.mousePosition.y/he <= (1-black.transform.position.y) + black.transform.localScale.y/2)
									{
									
									if(_white)
										{
										_white = false;
										white.GetComponent<GUITexture>().texture=whiteOff;
										black.GetComponent<GUITexture>().texture=blackOn;
										cameraModel.GetComponent<Renderer>().material = black_rook_scaled_a8;
										
										
										line1.transform.Find("pointer").GetComponent<LinePointer4RGB0>().LoadBar();
										line2.transform.Find("pointer").GetComponent<LinePointer4RGB0>().LoadBar();
										line3.transform.Find("pointer").GetComponent<LinePointer4RGB0>().LoadBar();
										}
									}else
			if(OK.GetComponent<GUITexture>().texture!=OKoff)
			OK.GetComponent<GUITexture>().texture=OKoff;
		}
		else if(Event.current.type==EventType.MouseUp)
		{
			// Releasing over OK closes the overlay. Releasing elsewhere only resets its texture,
			// so a press on OK is cancelled by moving off before release.
			if(Event.current.mousePosition.x/wi >= OK.transform.position.x - OK.transform.localScale.x/2
				&& Event.current.mousePosition.x/wi <= OK.transform.position.x + OK.transform.localScale.x/2
					&& Event.current.mousePosition.y/he >= (1-OK.transform.position.y) - OK.transform.localScale.y/2
						&& Event.current.mousePosition.y/he <= (1-OK.transform.position.y) + OK.transform.localScale.y/2)
						{
						OK.GetComponent<GUITexture>().texture=OKoff;
						j.SetActive(false);
						_Custom=false;
						}
			else
			if(OK.GetComponent<GUITexture>().texture!=OKoff)
			OK.GetComponent<GUITexture>().texture=OKoff;
		}
	}
	}
}
