/*
 * Shows one shop item at a time and lets a click on a button put it to use, with PlayerPrefs as
 * the shared store. Each frame Update reads tagID (the category) and toShowIndex (the item within
 * it). It then fills the TEX picture and its three labels in the chosen language, paints
 * buttonToSet on or off, and stores in setID what a click should apply. OnGUI reads that setID
 * when the mouse is released over buttonToSet and writes the matching PlayerPrefs key, and
 * Update's next run then shows the button turned on. setLang swaps in the Russian button textures
 * and affects only the frames drawn after it runs.
 */
using System;

[Serializable]
public class itemsPropose : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Holder of the item display: its own GUITexture shows the picture, and its children named
    /// "Name", "Category" and "Description" carry GUIText labels. They are looked up by name every
    /// frame, so renaming a child makes Find return null and the GetComponent call on it throw.
    /// </summary>
    public UnityEngine.GameObject TEX;

    /// <summary>
    /// The one picture used for every item drawn; the default and advanced packs show the same
    /// texture.
    /// </summary>
    public UnityEngine.Texture2D TEXdef;

    /// <summary>
    /// Category picked in Update: 0 model packs, 1 ad removal, 2 textures. Any other value only
    /// paints the button off and leaves setID as it was.
    /// </summary>
    public int tagID;

    /// <summary>
    /// Item within the category. Only 0 is valid for categories 1 and 2, and 0 or 1 for category 0;
    /// any other value is reset to 0 and drawn on the following frame.
    /// </summary>
    public int toShowIndex;

    /// <summary>
    /// Button texture for an item in use; setLang may replace it with itemTurnedRUS.
    /// </summary>
    public UnityEngine.Texture2D itemTurned;

    public UnityEngine.Texture2D itemOff;

    public UnityEngine.Texture2D itemTurnedRUS;

    public UnityEngine.Texture2D itemOffRUS;

    /// <summary>
    /// Handoff from Update to OnGUI naming what a click applies; an empty string makes a click do
    /// nothing.
    /// </summary>
    public string setID;

    /// <summary>
    /// Its GUITexture is repainted each frame, and its transform position and scale double as the
    /// click rectangle in OnGUI.
    /// </summary>
    public UnityEngine.GameObject buttonToSet;

    public itemsPropose()
    {
        // Starts on the ad-removal category unless the scene gives another value.
        this.tagID = 1;
        this.setID = System.String.Empty;
    }

    public virtual void setLang()
    {
        // Language 0 keeps the English textures already assigned.
        if (UnityEngine.PlayerPrefs.GetInt("Language", 0) == 0) 
        {
            return;
        }
        if (UnityEngine.PlayerPrefs.GetInt("Language", 0) == 1) 
        {
            // The English textures are overwritten, so running setLang again or switching back to
            // language 0 does not restore them on this instance.
            this.itemTurned = this.itemTurnedRUS;
            this.itemOff = this.itemOffRUS;
        }
    }

    /// <summary>
    /// Everything here is redrawn from PlayerPrefs on every frame, so a key changed by OnGUI or
    /// elsewhere shows up on the next frame without further calls.
    /// </summary>
    public virtual void Update()
    {
        // The button shows off unless the item shown is in use, which the branches below mark.
        ((UnityEngine.GUITexture)this.buttonToSet.GetComponent(typeof(UnityEngine.GUITexture))).texture = (UnityEngine.Texture)this.itemOff;
        int tag = this.tagID;
        if (0 == tag) 
        {
            int index = this.toShowIndex;
            if (0 == index) 
            {
                ((UnityEngine.GUITexture)((UnityEngine.Component)this.TEX.GetComponent(typeof(UnityEngine.GUITexture)))).texture = (UnityEngine.Texture)this.TEXdef;
                // Only Language 0 and 1 have label texts; any other value leaves the labels as
                // they were last drawn.
                if (UnityEngine.PlayerPrefs.GetInt("Language", 0) == 0) 
                {
                    ((UnityEngine.GUIText)((UnityEngine.Component)this.TEX.transform.Find("Name")).GetComponent(typeof(UnityEngine.GUIText))).text = "DEFAULT";
                    ((UnityEngine.GUIText)((UnityEngine.Component)this.TEX.transform.Find("Category")).GetComponent(typeof(UnityEngine.GUIText))).text = "MODEL PACK";
                    ((UnityEngine.GUIText)((UnityEngine.Component)this.TEX.transform.Find("Description")).GetComponent(typeof(UnityEngine.GUIText))).text = "Default model pack\nthat includes all of\npieces.";
                }
                else
                {
                    if (UnityEngine.PlayerPrefs.GetInt("Language", 0) == 1) 
                    {
                        ((UnityEngine.GUIText)((UnityEngine.Component)this.TEX.transform.Find("Name")).GetComponent(typeof(UnityEngine.GUIText))).text = "СТАНДАРТНЫЙ";
                        ((UnityEngine.GUIText)((UnityEngine.Component)this.TEX.transform.Find("Category")).GetComponent(typeof(UnityEngine.GUIText))).text = "ПАКЕТ МОДЕЛЕЙ";
                        ((UnityEngine.GUIText)((UnityEngine.Component)this.TEX.transform.Find("Description")).GetComponent(typeof(UnityEngine.GUIText))).text = "Стандартный пакет\nмоделей, со всеми\nфигурами.";
                    }
                }
                // models_type 0 means the default pack is in use, so the button shows as turned
                // on.
                if (UnityEngine.PlayerPrefs.GetInt("models_type", 0) == 0) 
                {
                    ((UnityEngine.GUITexture)((UnityEngine.Component)this.buttonToSet.GetComponent(typeof(UnityEngine.GUITexture)))).texture = (UnityEngine.Texture)this.itemTurned;
                }
                // A click now applies models_type 0.
                this.setID = "models_default";
            }
            else
            {
                if (1 == index) 
                {
                    // models_advanced 1 marks the advanced pack as unlocked. When it is not 1,
                    // index 1 draws and behaves exactly like index 0.
                    if (UnityEngine.PlayerPrefs.GetInt("models_advanced", 0) == 1) 
                    {
                        ((UnityEngine.GUITexture)((UnityEngine.Component)this.TEX.GetComponent(typeof(UnityEngine.GUITexture)))).texture = (UnityEngine.Texture)this.TEXdef;
                        if (UnityEngine.PlayerPrefs.GetInt("Language", 0) == 0) 
                        {
                            ((UnityEngine.GUIText)((UnityEngine.Component)this.TEX.transform.Find("Name")).GetComponent(typeof(UnityEngine.GUIText))).text = "ADVANCED";
                            ((UnityEngine.GUIText)((UnityEngine.Component)this.TEX.transform.Find("Category")).GetComponent(typeof(UnityEngine.GUIText))).text = "MODEL PACK";
                            ((UnityEngine.GUIText)((UnityEngine.Component)this.TEX.transform.Find("Description")).GetComponent(typeof(UnityEngine.GUIText))).text = "Advanced model pack\nthat includes all of\npieces.";
                        }
                        else
                        {
                            if (UnityEngine.PlayerPrefs.GetInt("Language", 0) == 1) 
                            {
                                ((UnityEngine.GUIText)((UnityEngine.Component)this.TEX.transform.Find("Name")).GetComponent(typeof(UnityEngine.GUIText))).text = "УЛУЧШЕННЫЙ";
                                ((UnityEngine.GUIText)((UnityEngine.Component)this.TEX.transform.Find("Category")).GetComponent(typeof(UnityEngine.GUIText))).text = "ПАКЕТ МОДЕЛЕЙ";
                                ((UnityEngine.GUIText)((UnityEngine.Component)this.TEX.transform.Find("Description")).GetComponent(typeof(UnityEngine.GUIText))).text = "Улучшенный пакет\nмоделей, вкючающий\nв себя все фигуры!";
                            }
                        }
                        // The advanced pack counts as in use at models_type 2, the value OnGUI
                        // writes for models_advanced.
                        if (UnityEngine.PlayerPrefs.GetInt("models_type", 0) == 2) 
                        {
                            ((UnityEngine.GUITexture)((UnityEngine.Component)this.buttonToSet.GetComponent(typeof(UnityEngine.GUITexture)))).texture = (UnityEngine.Texture)this.itemTurned;
                        }
                        // A click now applies models_type 2.
                        this.setID = "models_advanced";
                    }
                    else
                    {
                        ((UnityEngine.GUITexture)((UnityEngine.Component)this.TEX.GetComponent(typeof(UnityEngine.GUITexture)))).texture = (UnityEngine.Texture)this.TEXdef;
                        // Locked fallback: the default pack is shown in place of the advanced one.
                        if (UnityEngine.PlayerPrefs.GetInt("Language", 0) == 0) 
                        {
                            ((UnityEngine.GUIText)((UnityEngine.Component)this.TEX.transform.Find("Name")).GetComponent(typeof(UnityEngine.GUIText))).text = "DEFAULT";
                            ((UnityEngine.GUIText)((UnityEngine.Component)this.TEX.transform.Find("Category")).GetComponent(typeof(UnityEngine.GUIText))).text = "MODEL PACK";
                            ((UnityEngine.GUIText)((UnityEngine.Component)this.TEX.transform.Find("Description")).GetComponent(typeof(UnityEngine.GUIText))).text = "Default model pack\nthat includes all of\npieces.";
                        }
                        else
                        {
                            if (UnityEngine.PlayerPrefs.GetInt("Language", 0) == 1) 
                            {
                                ((UnityEngine.GUIText)((UnityEngine.Component)this.TEX.transform.Find("Name")).GetComponent(typeof(UnityEngine.GUIText))).text = "СТАНДАРТНЫЙ";
                                ((UnityEngine.GUIText)((UnityEngine.Component)this.TEX.transform.Find("Category")).GetComponent(typeof(UnityEngine.GUIText))).text = "ПАКЕТ МОДЕЛЕЙ";
                                ((UnityEngine.GUIText)((UnityEngine.Component)this.TEX.transform.Find("Description")).GetComponent(typeof(UnityEngine.GUIText))).text = "Стандартный пакет\nмоделей, со всеми\nфигурами.";
                            }
                        }
                        if (UnityEngine.PlayerPrefs.GetInt("models_type", 0) == 0) 
                        {
                            ((UnityEngine.GUITexture)((UnityEngine.Component)this.buttonToSet.GetComponent(typeof(UnityEngine.GUITexture)))).texture = (UnityEngine.Texture)this.itemTurned;
                        }
                        this.setID = "models_default";
                    }
                }
                else
                {
                    // Out of range for the model packs, for example 5, so the next frame draws
                    // index 0.
                    this.toShowIndex = 0;
                }
            }
        }
        else
        {
            if (1 == tag) 
            {
                int index = this.toShowIndex;
                if (0 == index) 
                {
                    // NoAds 1 means ad removal is owned. Without it the picture and all three
                    // labels are cleared, and nothing can be picked.
                    if (UnityEngine.PlayerPrefs.GetInt("NoAds", 0) == 1) 
                    {
                        ((UnityEngine.GUITexture)((UnityEngine.Component)this.TEX.GetComponent(typeof(UnityEngine.GUITexture)))).texture = (UnityEngine.Texture)this.TEXdef;
                        // The English description text differs in meaning from the Russian one
                        // shown at Language 1.
                        if (UnityEngine.PlayerPrefs.GetInt("Language", 0) == 0) 
                        {
                            ((UnityEngine.GUIText)((UnityEngine.Component)this.TEX.transform.Find("Name")).GetComponent(typeof(UnityEngine.GUIText))).text = "NO ADS";
                            ((UnityEngine.GUIText)((UnityEngine.Component)this.TEX.transform.Find("Category")).GetComponent(typeof(UnityEngine.GUIText))).text = "MODIFICATIONS";
                            ((UnityEngine.GUIText)((UnityEngine.Component)this.TEX.transform.Find("Description")).GetComponent(typeof(UnityEngine.GUIText))).text = "Delete all ads that\nincluded in game!\nOnly for 0.99$!";
                        }
                        else
                        {
                            if (UnityEngine.PlayerPrefs.GetInt("Language", 0) == 1) 
                            {
                                ((UnityEngine.GUIText)((UnityEngine.Component)this.TEX.transform.Find("Name")).GetComponent(typeof(UnityEngine.GUIText))).text = "БЕЗ РЕКЛАМЫ";
                                ((UnityEngine.GUIText)((UnityEngine.Component)this.TEX.transform.Find("Category")).GetComponent(typeof(UnityEngine.GUIText))).text = "МОДИФИКАЦИИ";
                                ((UnityEngine.GUIText)((UnityEngine.Component)this.TEX.transform.Find("Description")).GetComponent(typeof(UnityEngine.GUIText))).text = "Поздравляем!\nТеперь реклама вас\nнепотревожит!";
                            }
                        }
                        ((UnityEngine.GUITexture)((UnityEngine.Component)this.buttonToSet.GetComponent(typeof(UnityEngine.GUITexture)))).texture = (UnityEngine.Texture)this.itemTurned;
                        // Ad removal is shown as owned, with the button on, but a click applies
                        // nothing here.
                        this.setID = System.String.Empty;
                    }
                    else
                    {
                        ((UnityEngine.GUITexture)((UnityEngine.Component)this.TEX.GetComponent(typeof(UnityEngine.GUITexture)))).texture = null;
                        ((UnityEngine.GUIText)((UnityEngine.Component)this.TEX.transform.Find("Name")).GetComponent(typeof(UnityEngine.GUIText))).text = System.String.Empty;
                        ((UnityEngine.GUIText)((UnityEngine.Component)this.TEX.transform.Find("Category")).GetComponent(typeof(UnityEngine.GUIText))).text = System.String.Empty;
                        ((UnityEngine.GUIText)((UnityEngine.Component)this.TEX.transform.Find("Description")).GetComponent(typeof(UnityEngine.GUIText))).text = System.String.Empty;
                        // Cleared display with nothing to apply, so the button keeps the off
                        // texture set at the top of Update.
                        this.setID = System.String.Empty;
                    }
                }
                else
                {
                    this.toShowIndex = 0;
                }
            }
            else
            {
                if (2 == tag) 
                {
                    int index = this.toShowIndex;
                    if (0 == index) 
                    {
                        // The TEX picture and labels are not touched in this category, so they
                        // keep whatever was drawn before; only the button state and setID change.
                        if (UnityEngine.PlayerPrefs.GetInt("textures_type", 0) == 0) 
                        {
                            ((UnityEngine.GUITexture)((UnityEngine.Component)this.buttonToSet.GetComponent(typeof(UnityEngine.GUITexture)))).texture = (UnityEngine.Texture)this.itemTurned;
                        }
                        // A click now applies textures_type 0.
                        this.setID = "textures_default";
                    }
                    else
                    {
                        // Only index 0 exists in the textures category.
                        this.toShowIndex = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// A release on buttonToSet puts the item shown to use: models_type 0 or 2 for the model packs,
    /// textures_type 0 for the default textures.
    /// </summary>
    public virtual void OnGUI()
    {
        // The button's position and scale are read as screen fractions, matching how its
        // GUITexture is placed.
        UnityEngine.Transform b = this.buttonToSet.transform;
        // GUI mouse coordinates are in pixels, with y counted from the top of the screen.
        UnityEngine.Vector2 m = UnityEngine.Event.current.mousePosition;
        // The pixels are divided by the screen size and y is flipped with 1 - position.y. For
        // example, at position (0.5, 0.2) with scale (0.2, 0.1) on a 1000x800 screen, a hit needs
        // x from 400 to 600 and y from 600 to 680 pixels from the top.
        if (UnityEngine.Event.current.type == UnityEngine.EventType.MouseUp && m.x / UnityEngine.Screen.width >= b.position.x - b.localScale.x / 2 && m.x / UnityEngine.Screen.width <= b.position.x + b.localScale.x / 2 && m.y / UnityEngine.Screen.height >= 1 - b.position.y - b.localScale.y / 2 && m.y / UnityEngine.Screen.height <= 1 - b.position.y + b.localScale.y / 2)
        {
            // setID holds the value Update last stored, so a click applies the item drawn on the
            // latest frame.
            if (this.setID == "models_default")
            {
                // The next Update sees models_type 0 and turns the default pack's button on.
                UnityEngine.PlayerPrefs.SetInt("models_type", 0);
            }
            else if (this.setID == "models_advanced")
            {
                // Stored as 2, the value Update checks to show the advanced pack as in use.
                UnityEngine.PlayerPrefs.SetInt("models_type", 2);
            }
            else if (this.setID == "textures_default")
            {
                // The next Update sees textures_type 0 and shows the default textures as in use.
                UnityEngine.PlayerPrefs.SetInt("textures_type", 0);
            }
        }
    }

    /// <summary>
    /// Empty Unity callback kept for the UnityScript layout.
    /// </summary>
    public virtual void Main()
    {
    }
}
