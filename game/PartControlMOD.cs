/*
 * Drives a three-tab category bar and a pair of forward/back buttons drawn as GUITextures, and
 * passes the user's choice to the itemsPropose component on propositionsGO. OnGUI hit-tests mouse
 * events against each object's viewport rectangle. A press on a tab sets curPart and resets
 * itemsPropose.tagID and toShowIndex, and a release on forward or back steps toShowIndex by one.
 * Update repaints the tabs from curPart, so the tab visuals follow that field, not the click.
 * setLang can swap in the alternate texture set before Update's next repaint.
 */
using System;
using UnityEngine;

[Serializable]
public class PartControlMOD : MonoBehaviour
{
  public GameObject propositionsGO;
  /// <summary>
  /// Selected tab: 0, 1 or 2 pick part1, part2 or part3 in Update, and any other value leaves the
  /// textures as they are. The initial 1 marks the second tab until a click changes it.
  /// </summary>
  public int curPart = 1;
  public GameObject butForw;
  public Texture2D butForwOn;
  public Texture2D butForwOff;
  public GameObject butBack;
  public Texture2D butBackOn;
  public Texture2D butBackOff;
  public GameObject part1;
  public Texture2D part1off;
  public Texture2D part1on;
  public Texture2D part1offRUS;
  public Texture2D part1onRUS;
  public GameObject part2;
  public Texture2D part2off;
  public Texture2D part2on;
  public Texture2D part2offRUS;
  public Texture2D part2onRUS;
  public GameObject part3;
  public Texture2D part3off;
  public Texture2D part3on;
  public Texture2D part3offRUS;
  public Texture2D part3onRUS;
  /// <summary>
  /// Screen size in pixels, read once in Start. OnGUI divides mouse coordinates by these to get 0–1
  /// fractions comparable with GUITexture transform positions.
  /// </summary>
  private float wi;
  private float he;
  public virtual void Start()
  {
    wi = Screen.width;
    he = Screen.height;
  }

  /// <summary>
  /// Reads the saved Language preference. 0 keeps the inspector textures. 1 replaces each on/off
  /// texture with its RUS counterpart, rewrites the two child labels and forwards the call to
  /// itemsPropose. Any other value changes nothing.
  /// </summary>
  public virtual void setLang()
  {
    if (PlayerPrefs.GetInt("Language", 0) == 0)
    {
      return;
    }
    if (PlayerPrefs.GetInt("Language", 0) == 1)
    {
      // Swapping only the fields is enough for the tabs: on the next frame Update finds the
      // current texture differs from the new on texture and repaints all three. The labels are
      // looked up by child name, so AdditionLabel and AdditionLabel2 must exist under this object.
      part1on = part1onRUS;
      part1off = part1offRUS;
      part2on = part2onRUS;
      part2off = part2offRUS;
      part3on = part3onRUS;
      part3off = part3offRUS;
      ((GUIText)((Component)transform.Find("AdditionLabel")).GetComponent(typeof(GUIText))).text = "Выберите категорию и дополнение справа";
      ((GUIText)((Component)transform.Find("AdditionLabel2")).GetComponent(typeof(GUIText))).text = "Ничего нет";
      ((itemsPropose)propositionsGO.GetComponent(typeof(itemsPropose))).setLang();
    }
  }

  /// <summary>
  /// Repaints only when the selected tab's texture differs from its on texture, so the three
  /// assignments run once per change rather than every frame.
  /// </summary>
  public virtual void Update()
  {
    switch (curPart)
    {
    case 0:
      if (((GUITexture)part1.GetComponent(typeof(GUITexture))).texture != part1on)
      {
        ((GUITexture)part1.GetComponent(typeof(GUITexture))).texture = part1on;
        ((GUITexture)part2.GetComponent(typeof(GUITexture))).texture = part2off;
        ((GUITexture)part3.GetComponent(typeof(GUITexture))).texture = part3off;
      }

      break;
    case 1:
      if (((GUITexture)part2.GetComponent(typeof(GUITexture))).texture != part2on)
      {
        ((GUITexture)part1.GetComponent(typeof(GUITexture))).texture = part1off;
        ((GUITexture)part2.GetComponent(typeof(GUITexture))).texture = part2on;
        ((GUITexture)part3.GetComponent(typeof(GUITexture))).texture = part3off;
      }

      break;
    case 2:
      if (((GUITexture)part3.GetComponent(typeof(GUITexture))).texture != part3on)
      {
        ((GUITexture)part1.GetComponent(typeof(GUITexture))).texture = part1off;
        ((GUITexture)part2.GetComponent(typeof(GUITexture))).texture = part2off;
        ((GUITexture)part3.GetComponent(typeof(GUITexture))).texture = part3on;
      }

      break;
    }
  }

  public virtual void OnGUI()
  {
    // The chain is else-if, so overlapping rectangles resolve to the first listed object. A press
    // outside all five resets both arrow textures to off. A press on an arrow only shows its
    // pressed texture, and the step happens on release.
    if (Event.current.type == EventType.MouseDown)
    {
      // Hit test used for every button: x/wi must lie within position.x ± localScale.x/2, and y is
      // flipped with 1 − position.y because GUI mouse y grows downward while viewport y grows
      // upward. Example: position (0.5, 0.8) and scale (0.2, 0.1) on a 1000×500 screen give an x
      // range of 0.4–0.6 and a y range of 0.15–0.25. A click at (450, 100) becomes (0.45, 0.2) and
      // hits.
      if (Event.current.mousePosition.x / wi >= part1.transform.position.x - part1.transform.localScale.x / 2 &&
          Event.current.mousePosition.x / wi <= part1.transform.position.x + part1.transform.localScale.x / 2 &&
          Event.current.mousePosition.y / he >= 1 - part1.transform.position.y - part1.transform.localScale.y / 2 &&
          Event.current.mousePosition.y / he <= 1 - part1.transform.position.y + part1.transform.localScale.y / 2)
      {
        // tagID receives the same 0–2 index as curPart. toShowIndex returns to 0 on every tab
        // press, even on the tab already selected.
        curPart = 0;
        ((itemsPropose)propositionsGO.GetComponent(typeof(itemsPropose))).tagID = 0;
        ((itemsPropose)propositionsGO.GetComponent(typeof(itemsPropose))).toShowIndex = 0;
      }
      else if (Event.current.mousePosition.x / wi >= part2.transform.position.x - part2.transform.localScale.x / 2 &&
          Event.current.mousePosition.x / wi <= part2.transform.position.x + part2.transform.localScale.x / 2 &&
          Event.current.mousePosition.y / he >= 1 - part2.transform.position.y - part2.transform.localScale.y / 2 &&
          Event.current.mousePosition.y / he <= 1 - part2.transform.position.y + part2.transform.localScale.y / 2)
      {
        curPart = 1;
        ((itemsPropose)propositionsGO.GetComponent(typeof(itemsPropose))).tagID = 1;
        ((itemsPropose)propositionsGO.GetComponent(typeof(itemsPropose))).toShowIndex = 0;
      }
      else if (Event.current.mousePosition.x / wi >= part3.transform.position.x - part3.transform.localScale.x / 2 &&
          Event.current.mousePosition.x / wi <= part3.transform.position.x + part3.transform.localScale.x / 2 &&
          Event.current.mousePosition.y / he >= 1 - part3.transform.position.y - part3.transform.localScale.y / 2 &&
          Event.current.mousePosition.y / he <= 1 - part3.transform.position.y + part3.transform.localScale.y / 2)
      {
        curPart = 2;
        ((itemsPropose)propositionsGO.GetComponent(typeof(itemsPropose))).tagID = 2;
        ((itemsPropose)propositionsGO.GetComponent(typeof(itemsPropose))).toShowIndex = 0;
      }
      else if (Event.current.mousePosition.x / wi >= butForw.transform.position.x - butForw.transform.localScale.x / 2 &&
          Event.current.mousePosition.x / wi <= butForw.transform.position.x + butForw.transform.localScale.x / 2 &&
          Event.current.mousePosition.y / he >= 1 - butForw.transform.position.y - butForw.transform.localScale.y / 2 &&
          Event.current.mousePosition.y / he <= 1 - butForw.transform.position.y + butForw.transform.localScale.y / 2)
      {
        ((GUITexture)butForw.GetComponent(typeof(GUITexture))).texture = butForwOn;
      }
      else if (Event.current.mousePosition.x / wi >= butBack.transform.position.x - butBack.transform.localScale.x / 2 &&
          Event.current.mousePosition.x / wi <= butBack.transform.position.x + butBack.transform.localScale.x / 2 &&
          Event.current.mousePosition.y / he >= 1 - butBack.transform.position.y - butBack.transform.localScale.y / 2 &&
          Event.current.mousePosition.y / he <= 1 - butBack.transform.position.y + butBack.transform.localScale.y / 2)
      {
        ((GUITexture)butBack.GetComponent(typeof(GUITexture))).texture = butBackOn;
      }
      else
      {
        ((GUITexture)butForw.GetComponent(typeof(GUITexture))).texture = butForwOff;
        ((GUITexture)butBack.GetComponent(typeof(GUITexture))).texture = butBackOff;
      }
    }

    // Only where the release lands is checked. Forward adds 1 to toShowIndex and back subtracts 1,
    // with no limit applied here. Each returns early, having already set its own button off.
    if (Event.current.type == EventType.MouseUp)
    {
      if (Event.current.mousePosition.x / wi >= butForw.transform.position.x - butForw.transform.localScale.x / 2)
      {
        if (Event.current.mousePosition.x / wi <= butForw.transform.position.x + butForw.transform.localScale.x / 2)
        {
          if (Event.current.mousePosition.y / he >= 1 - butForw.transform.position.y - butForw.transform.localScale.y / 2)
          {
            if (Event.current.mousePosition.y / he <= 1 - butForw.transform.position.y + butForw.transform.localScale.y / 2)
            {
              ((itemsPropose)propositionsGO.GetComponent(typeof(itemsPropose))).toShowIndex = ((itemsPropose)propositionsGO.GetComponent(typeof(itemsPropose))).toShowIndex + 1;
              ((GUITexture)butForw.GetComponent(typeof(GUITexture))).texture = butForwOff;
              return;
            }
          }
        }
      }

      // Reached only when the release missed the forward rectangle.
      if (Event.current.mousePosition.x / wi >= butBack.transform.position.x - butBack.transform.localScale.x / 2)
      {
        if (Event.current.mousePosition.x / wi <= butBack.transform.position.x + butBack.transform.localScale.x / 2)
        {
          if (Event.current.mousePosition.y / he >= 1 - butBack.transform.position.y - butBack.transform.localScale.y / 2)
          {
            if (Event.current.mousePosition.y / he <= 1 - butBack.transform.position.y + butBack.transform.localScale.y / 2)
            {
              ((itemsPropose)propositionsGO.GetComponent(typeof(itemsPropose))).toShowIndex = ((itemsPropose)propositionsGO.GetComponent(typeof(itemsPropose))).toShowIndex - 1;
              ((GUITexture)butBack.GetComponent(typeof(GUITexture))).texture = butBackOff;
              return;
            }
          }
        }
      }

      ((GUITexture)butForw.GetComponent(typeof(GUITexture))).texture = butForwOff;
      ((GUITexture)butBack.GetComponent(typeof(GUITexture))).texture = butBackOff;
    }
  }

  public virtual void Main()
  {
  }
}
