/*
 * Language picker. Start resets the Language and OnLoadLang preferences to 0 and shows English as
 * selected. On each mouse press OnGUI tests ENG, RUS and OK in that order. ENG or RUS writes
 * Language 0 or 1, clears OnLoadLang, swaps the two highlight textures and returns. OK shows its
 * pressed texture, enables the GUIText on the object named Loading and loads the menu scene.
 * Language 1 is the value PartControlMOD.setLang treats as Russian.
 */
using System;
using UnityEngine;

[Serializable]
public class chooseLang : MonoBehaviour
{
  public GameObject ENG;
  public GameObject RUS;
  public Texture2D ENGoff;
  public Texture2D RUSoff;
  public Texture2D ENGon;
  public Texture2D RUSon;
  public GameObject OK;
  public Texture2D OKon;
  public float wi;
  public float he;
  public virtual void Start()
  {
    wi = Screen.width;
    he = Screen.height;
    // Writing the defaults here means pressing OK without touching ENG or RUS still leaves
    // Language at 0.
    PlayerPrefs.SetInt("Language", 0);
    PlayerPrefs.SetInt("OnLoadLang", 0);
    ((GUITexture)ENG.GetComponent(typeof(GUITexture))).texture = ENGon;
    ((GUITexture)RUS.GetComponent(typeof(GUITexture))).texture = RUSoff;
  }

  public virtual void OnGUI()
  {
    if (Event.current.type == EventType.MouseDown)
    {
      // Same viewport rectangle test as the other panels: x/wi within position.x ± half the x
      // scale, and y/he within 1 − position.y ± half the y scale.
      if (Event.current.mousePosition.x / wi >= ENG.transform.position.x - ENG.transform.localScale.x / 2)
      {
        if (Event.current.mousePosition.x / wi <= ENG.transform.position.x + ENG.transform.localScale.x / 2)
        {
          if (Event.current.mousePosition.y / he >= 1 - ENG.transform.position.y - ENG.transform.localScale.y / 2)
          {
            if (Event.current.mousePosition.y / he <= 1 - ENG.transform.position.y + ENG.transform.localScale.y / 2)
            {
              PlayerPrefs.SetInt("Language", 0);
              PlayerPrefs.SetInt("OnLoadLang", 0);
              ((GUITexture)ENG.GetComponent(typeof(GUITexture))).texture = ENGon;
              ((GUITexture)RUS.GetComponent(typeof(GUITexture))).texture = RUSoff;
              return;
            }
          }
        }
      }

      if (Event.current.mousePosition.x / wi >= RUS.transform.position.x - RUS.transform.localScale.x / 2)
      {
        if (Event.current.mousePosition.x / wi <= RUS.transform.position.x + RUS.transform.localScale.x / 2)
        {
          if (Event.current.mousePosition.y / he >= 1 - RUS.transform.position.y - RUS.transform.localScale.y / 2)
          {
            if (Event.current.mousePosition.y / he <= 1 - RUS.transform.position.y + RUS.transform.localScale.y / 2)
            {
              PlayerPrefs.SetInt("Language", 1);
              PlayerPrefs.SetInt("OnLoadLang", 0);
              ((GUITexture)ENG.GetComponent(typeof(GUITexture))).texture = ENGoff;
              ((GUITexture)RUS.GetComponent(typeof(GUITexture))).texture = RUSon;
              return;
            }
          }
        }
      }

      if (Event.current.mousePosition.x / wi >= OK.transform.position.x - OK.transform.localScale.x / 2)
      {
        if (Event.current.mousePosition.x / wi <= OK.transform.position.x + OK.transform.localScale.x / 2)
        {
          if (Event.current.mousePosition.y / he >= 1 - OK.transform.position.y - OK.transform.localScale.y / 2)
          {
            if (Event.current.mousePosition.y / he <= 1 - OK.transform.position.y + OK.transform.localScale.y / 2)
            {
              ((GUITexture)OK.GetComponent(typeof(GUITexture))).texture = OKon;
              ((GUIText)GameObject.Find("Loading").GetComponent(typeof(GUIText))).enabled = true;
              // No return follows, but OK is the last check, so nothing else runs for this event.
              Application.LoadLevel("menu");
            }
          }
        }
      }
    }
  }

  public virtual void Main()
  {
  }
}
