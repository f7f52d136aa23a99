/*
 * Shows a modal panel with one OK button while Show is true. The first OnGUI pass after Show is
 * set raises blockToChoose on the Scriptings component of the object named Script2, and turned
 * stops a repeat. A press and then a release inside OK lowers that flag, resets the state and
 * deactivates this object.
 */
using System;
using UnityEngine;

[Serializable]
public class SFGUI : MonoBehaviour
{
  public Texture2D PanelOK;
  public Texture2D PanelDefault;
  public GameObject OK;
  public bool Show;
  public float x;
  public float y;
  public float w;
  public float h;
  public float wi;
  public float he;
  private bool hold;
  private bool def;
  private bool turned;

  public virtual void Start()
  {
    wi = Screen.width;
    he = Screen.height;
  }

  public virtual void OnGUI()
  {
    if (Show)
    {
      if (!turned)
      {
        ((Scriptings)GameObject.Find("Script2").GetComponent(typeof(Scriptings))).blockToChoose = true;
        turned = true;
      }

      if (Event.current.mousePosition.x / wi >= OK.transform.position.x - OK.transform.localScale.x / 2 &&
          Event.current.mousePosition.x / wi <= OK.transform.position.x + OK.transform.localScale.x / 2 &&
          Event.current.mousePosition.y / he >= 1 - OK.transform.position.y - OK.transform.localScale.y / 2 &&
          Event.current.mousePosition.y / he <= 1 - OK.transform.position.y + OK.transform.localScale.y / 2)
      {
        // hold records that the press began on OK. A release elsewhere clears it, so pressing OK
        // and releasing off it does not close the panel.
        if (Event.current.type == EventType.MouseDown)
        {
          hold = true;
          ((GUITexture)GetComponent(typeof(GUITexture))).texture = PanelOK;
        }
        else
        {
          if (Event.current.type == EventType.MouseUp)
          {
            if (hold)
            {
              hold = false;
              ((Scriptings)GameObject.Find("Script2").GetComponent(typeof(Scriptings))).blockToChoose = false;
              turned = false;
              Show = false;
              gameObject.SetActive(false);
            }
          }
        }
      }
      else if (Event.current.type == EventType.MouseUp)
      {
        hold = false;
      }

      // Runs on every GUI event, so the pressed texture lasts only while hold is set.
      if (!hold)
      {
        ((GUITexture)GetComponent(typeof(GUITexture))).texture = PanelDefault;
      }
    }
  }

  public virtual void Main()
  {
  }
}
