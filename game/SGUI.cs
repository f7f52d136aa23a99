/*
 * Save dialog with a text field, Cancel and OK, shown while Show is true. Like SFGUI, it raises
 * Scriptings.blockToChoose on Script2 on its first pass and lowers it on closing. A completed
 * click on Cancel just closes the dialog. A completed click on OK calls Scriptings.Save with a
 * file under Application.persistentDataPath named by the typed text. It then reports the bool
 * result to the parent's GUIControl through Succ or Fail and closes.
 */
using System;
using System.IO;
using UnityEngine;

[Serializable]
public class SGUI : MonoBehaviour
{
  public string textFieldString;
  public Texture2D SavePanelOK;
  public Texture2D SavePanelCancel;
  public Texture2D SavePanelDefault;
  public GameObject Cancel;
  public GameObject OK;
  public bool Show;
  public float x;
  public float y;
  public float w;
  public float h;
  public float wi;
  public float he;
  public GUIStyle TGUI;
  public bool hold;
  private bool def;
  private bool turned;
  private FileInfo file;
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

      // The rectangle is in screen fractions. On a 1000×500 screen it becomes x 208, y 222, width
      // 570 and height 30 pixels.
      textFieldString = GUI.TextField(new Rect(0.208f * wi, 0.444f * he, 0.57f * wi, 0.06f * he), textFieldString, TGUI);
      if (Event.current.mousePosition.x / wi >= Cancel.transform.position.x - Cancel.transform.localScale.x / 2 &&
          Event.current.mousePosition.x / wi <= Cancel.transform.position.x + Cancel.transform.localScale.x / 2 &&
          Event.current.mousePosition.y / he >= 1 - Cancel.transform.position.y - Cancel.transform.localScale.y / 2 &&
          Event.current.mousePosition.y / he <= 1 - Cancel.transform.position.y + Cancel.transform.localScale.y / 2)
      {
        if (Event.current.type == EventType.MouseDown)
        {
          hold = true;
          ((GUITexture)GetComponent(typeof(GUITexture))).texture = SavePanelCancel;
        }
        else
        {
          if (Event.current.type == EventType.MouseUp)
          {
            // The panel's texture tells which button the press began on.
            if (hold && ((GUITexture)GetComponent(typeof(GUITexture))).texture == SavePanelCancel)
            {
              hold = false;
              ((Scriptings)GameObject.Find("Script2").GetComponent(typeof(Scriptings))).blockToChoose = false;
              turned = false;
              Show = false;
              gameObject.SetActive(false);
            }
            // hold is cleared on every release over Cancel, so a press begun on OK and released
            // here does nothing.
            hold = false;
          }
        }
      }
      else if (Event.current.mousePosition.x / wi >= OK.transform.position.x - OK.transform.localScale.x / 2 &&
          Event.current.mousePosition.x / wi <= OK.transform.position.x + OK.transform.localScale.x / 2 &&
          Event.current.mousePosition.y / he >= 1 - OK.transform.position.y - OK.transform.localScale.y / 2 &&
          Event.current.mousePosition.y / he <= 1 - OK.transform.position.y + OK.transform.localScale.y / 2)
      {
        if (Event.current.type == EventType.MouseDown)
        {
          hold = true;
          ((GUITexture)GetComponent(typeof(GUITexture))).texture = SavePanelOK;
        }
        else
        {
          if (Event.current.type == EventType.MouseUp)
          {
            if (hold && ((GUITexture)GetComponent(typeof(GUITexture))).texture == SavePanelOK)
            {
              // The typed text is appended after a slash unchanged, so "slot1" becomes
              // persistentDataPath/slot1.
              file = new FileInfo(Application.persistentDataPath + "/" + textFieldString);
              // Succ or Fail is set on the parent object's GUIControl, so this panel must sit
              // under that object. The dialog closes whichever way Save returns.
              if (((Scriptings)GameObject.Find("Script2").GetComponent(typeof(Scriptings))).Save(file))
              {
                ((GUIControl)transform.parent.gameObject.GetComponent(typeof(GUIControl))).Succ = true;
              }
              else
              {
                ((GUIControl)transform.parent.gameObject.GetComponent(typeof(GUIControl))).Fail = true;
              }

              hold = false;
              ((Scriptings)GameObject.Find("Script2").GetComponent(typeof(Scriptings))).blockToChoose = false;
              turned = false;
              Show = false;
              gameObject.SetActive(false);
            }
            hold = false;
          }
        }
      }
      else if (Event.current.type == EventType.MouseUp)
      {
        hold = false;
      }

      if (!hold)
      {
        ((GUITexture)GetComponent(typeof(GUITexture))).texture = SavePanelDefault;
      }
    }
  }

  public virtual void Main()
  {
  }
}
