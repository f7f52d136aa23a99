/*
 * Runs a shop panel with three category tabs and forward and back paging buttons. OnGUI divides
 * each mouse press or release by the screen size cached in Start to get a 0..1 fraction, then
 * tests it against each element's centre plus or minus half its scale. A tab hit stores the tab
 * index in curPart and passes the category and a reset page index to the propositions component.
 * Update then sets the tab textures from curPart alone, so the chosen tab lights up on the
 * following frame. The paging buttons show a pressed texture on mouse down and move the page index
 * by one on mouse up, while setLang swaps in Russian textures and label text when the Language
 * preference is 1.
 */
using System;
using UnityEngine;

/// <summary>
/// Shop panel controller: three category tabs plus forward and back paging buttons, hit-tested by
/// hand in OnGUI.
/// </summary>
[Serializable]
public class PartControl : MonoBehaviour
{
    /// <summary>
    /// Every tab or paging hit calls GetComponent&lt;propositions&gt;() on this object and writes
    /// its tagID or toShowIndex, so the object must carry that component.
    /// </summary>
    public GameObject propositionsGO;
    /// <summary>
    /// Tabs are numbered 0..2 here, so the default 1 selects the second tab.
    /// </summary>
    public int curPart = 1;
    /// <summary>
    /// Each paging button's GUITexture is switched between its On and Off textures by OnGUI, and
    /// its transform position and scale give its hit area.
    /// </summary>
    public GameObject butForw;
    public Texture2D butForwOn;
    public Texture2D butForwOff;
    public GameObject butBack;
    public Texture2D butBackOn;
    public Texture2D butBackOff;
    /// <summary>
    /// The tab objects are part1..part3, and curPart 0, 1 and 2 select them in that order; the RUS
    /// textures are used only after setLang copies them over the plain ones.
    /// </summary>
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
    /// Both values are in pixels and divide the GUI mouse position into a screen fraction; e.g.
    /// mouse x 960 on a 1920-wide screen gives 0.5.
    /// </summary>
    float wi;
    float he;

    public void Start()
    {
        // Screen size is cached once at start; after a resolution change the hit tests below use
        // the old size.
        wi = Screen.width;
        // The height is the divisor for the mouse y, which is then compared against the flipped
        // tab y.
        he = Screen.height;
    }

    /// <summary>
    /// Only language 1 swaps in the Russian textures and texts; it must run before the first Update
    /// for the tabs to use them.
    /// </summary>
    public void setLang()
    {
        // Language 0, or any value other than 1, keeps the textures and label text set in the
        // inspector.
        if (PlayerPrefs.GetInt("Language", 0) == 0)
        {
        }
        else if (PlayerPrefs.GetInt("Language", 0) == 1)
        {
            // The on and off fields are overwritten, so the inspector textures are no longer held
            // here and calling setLang again makes no further change.
            part1on = part1onRUS;
            part1off = part1offRUS;
            part2on = part2onRUS;
            part2off = part2offRUS;
            part3on = part3onRUS;
            part3off = part3offRUS;
            transform.Find("AdditionLabel").GetComponent<GUIText>().text = "Выберите категорию и дополнение справа";
            transform.Find("NoteLabel").GetComponent<GUIText>().text = "Вы уже купили данный товар!";
        }
    }

    public void Update()
    {
        // A curPart outside 0..2 matches no case and leaves the tab textures as they were.
        switch (curPart)
        {
            case 0:
                {
                    // Textures are set only when the chosen tab is not already showing, which
                    // avoids reassigning them every frame.
                    if (part1.GetComponent<GUITexture>().texture != part1on)
                    {
                        part1.GetComponent<GUITexture>().texture = part1on;
                        part2.GetComponent<GUITexture>().texture = part2off;
                        part3.GetComponent<GUITexture>().texture = part3off;
                    }

                    break;
                }

            case 1:
                {
                    // Only the selected tab is checked, so the other two tabs are set only when
                    // the selection has just changed.
                    if (part2.GetComponent<GUITexture>().texture != part2on)
                    {
                        part1.GetComponent<GUITexture>().texture = part1off;
                        part2.GetComponent<GUITexture>().texture = part2on;
                        part3.GetComponent<GUITexture>().texture = part3off;
                    }

                    break;
                }

            case 2:
                {
                    if (part3.GetComponent<GUITexture>().texture != part3on)
                    {
                        part1.GetComponent<GUITexture>().texture = part1off;
                        part2.GetComponent<GUITexture>().texture = part2off;
                        part3.GetComponent<GUITexture>().texture = part3on;
                    }

                    break;
                }
        }
    }

    public void OnGUI()
    {
        // GUI coordinates have y going down from the top, so tab positions (origin bottom-left,
        // 0..1) are compared against 1 - y.
        if (Event.current.type == EventType.MouseDown)
        {
            // Each test checks that the normalised mouse position lies within the element's centre
            // plus or minus half its scale.
            if (Event.current.mousePosition.x / wi >= part1.transform.position.x - part1.transform.localScale.x / 2)
            {
                // Worked x test: a tab at x 0.2 with scale 0.1 spans 0.15..0.25, and a press at
                // pixel 288 on a 1440-wide screen gives 0.2, so the x test passes.
                if (Event.current.mousePosition.x / wi <= part1.transform.position.x + part1.transform.localScale.x / 2)
                {
                    // Worked y test: a tab at y 0.9 with scale 0.1 covers GUI fractions 0.05..0.15
                    // from the top, which is 54..162 pixels on a 1080-high screen.
                    if (Event.current.mousePosition.y / he >= 1 - part1.transform.position.y - part1.transform.localScale.y / 2)
                    {
                        if (Event.current.mousePosition.y / he <= 1 - part1.transform.position.y + part1.transform.localScale.y / 2)
                        {
                            // The tagID given to propositions always equals the tab index set in
                            // curPart.
                            curPart = 0;
                            // Switching category resets paging to the first page of the new
                            // category.
                            propositionsGO.GetComponent<propositions>().tagID = 0;
                            propositionsGO.GetComponent<propositions>().toShowIndex = 0;
                            // The early return makes the first matching test win if elements
                            // overlap, in the order tab 1, tab 2, tab 3, forward, back, and it
                            // also skips the paging reset at the end.
                            return;
                        }
                    }
                }
            }

            if (Event.current.mousePosition.x / wi >= part2.transform.position.x - part2.transform.localScale.x / 2)
            {
                if (Event.current.mousePosition.x / wi <= part2.transform.position.x + part2.transform.localScale.x / 2)
                {
                    if (Event.current.mousePosition.y / he >= 1 - part2.transform.position.y - part2.transform.localScale.y / 2)
                    {
                        if (Event.current.mousePosition.y / he <= 1 - part2.transform.position.y + part2.transform.localScale.y / 2)
                        {
                            curPart = 1;
                            propositionsGO.GetComponent<propositions>().tagID = 1;
                            propositionsGO.GetComponent<propositions>().toShowIndex = 0;
                            return;
                        }
                    }
                }
            }

            if (Event.current.mousePosition.x / wi >= part3.transform.position.x - part3.transform.localScale.x / 2)
            {
                if (Event.current.mousePosition.x / wi <= part3.transform.position.x + part3.transform.localScale.x / 2)
                {
                    if (Event.current.mousePosition.y / he >= 1 - part3.transform.position.y - part3.transform.localScale.y / 2)
                    {
                        if (Event.current.mousePosition.y / he <= 1 - part3.transform.position.y + part3.transform.localScale.y / 2)
                        {
                            curPart = 2;
                            propositionsGO.GetComponent<propositions>().tagID = 2;
                            propositionsGO.GetComponent<propositions>().toShowIndex = 0;
                            return;
                        }
                    }
                }
            }

            // A press here only changes the button texture; toShowIndex is left alone until the
            // release.
            if (Event.current.mousePosition.x / wi >= butForw.transform.position.x - butForw.transform.localScale.x / 2)
            {
                if (Event.current.mousePosition.x / wi <= butForw.transform.position.x + butForw.transform.localScale.x / 2)
                {
                    if (Event.current.mousePosition.y / he >= 1 - butForw.transform.position.y - butForw.transform.localScale.y / 2)
                    {
                        if (Event.current.mousePosition.y / he <= 1 - butForw.transform.position.y + butForw.transform.localScale.y / 2)
                        {
                            // On press the paging button only shows its pressed texture; the page
                            // changes on release.
                            butForw.GetComponent<GUITexture>().texture = butForwOn;
                            return;
                        }
                    }
                }
            }

            if (Event.current.mousePosition.x / wi >= butBack.transform.position.x - butBack.transform.localScale.x / 2)
            {
                if (Event.current.mousePosition.x / wi <= butBack.transform.position.x + butBack.transform.localScale.x / 2)
                {
                    if (Event.current.mousePosition.y / he >= 1 - butBack.transform.position.y - butBack.transform.localScale.y / 2)
                    {
                        if (Event.current.mousePosition.y / he <= 1 - butBack.transform.position.y + butBack.transform.localScale.y / 2)
                        {
                            butBack.GetComponent<GUITexture>().texture = butBackOn;
                            return;
                        }
                    }
                }
            }

            // A press outside both paging buttons resets them to the released look.
            butForw.GetComponent<GUITexture>().texture = butForwOff;
            // This reset is reached only by a press that hits no tab or button, because every hit
            // returns before it.
            butBack.GetComponent<GUITexture>().texture = butBackOff;
        }

        // Release is tested separately from press, and tabs are not tested here, so tabs react on
        // press only and paging reacts on release only.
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
                            // The index is not bounded here, so repeated presses can move it past
                            // either end.
                            propositionsGO.GetComponent<propositions>().toShowIndex = propositionsGO.GetComponent<propositions>().toShowIndex + 1;
                            // The page moves on any release over the forward button, even when the
                            // press started elsewhere, and then the button goes back to its
                            // released texture.
                            butForw.GetComponent<GUITexture>().texture = butForwOff;
                            return;
                        }
                    }
                }
            }

            if (Event.current.mousePosition.x / wi >= butBack.transform.position.x - butBack.transform.localScale.x / 2)
            {
                if (Event.current.mousePosition.x / wi <= butBack.transform.position.x + butBack.transform.localScale.x / 2)
                {
                    if (Event.current.mousePosition.y / he >= 1 - butBack.transform.position.y - butBack.transform.localScale.y / 2)
                    {
                        if (Event.current.mousePosition.y / he <= 1 - butBack.transform.position.y + butBack.transform.localScale.y / 2)
                        {
                            // The back button lowers the index by one in the same way; going from
                            // 0 gives -1.
                            propositionsGO.GetComponent<propositions>().toShowIndex = propositionsGO.GetComponent<propositions>().toShowIndex - 1;
                            butBack.GetComponent<GUITexture>().texture = butBackOff;
                            return;
                        }
                    }
                }
            }

            // A release outside the buttons clears any pressed look left from a press that was
            // dragged away.
            butForw.GetComponent<GUITexture>().texture = butForwOff;
            // After this, neither paging button keeps its pressed texture once the mouse is
            // released.
            butBack.GetComponent<GUITexture>().texture = butBackOff;
        }
    }
}
