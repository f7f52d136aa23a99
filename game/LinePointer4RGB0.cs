/*
 * Implements one colour-channel slider, selected by RGB, that edits a colour kept in player prefs
 * and applies it to mainModel's material. There are two separate colour sets. When the Custom
 * component on CustomObj reports _white, the channel uses RGBModelR/G/B; otherwise it uses the
 * same keys with a trailing B, and each set has its own value and bar-width fields. Start calls
 * LoadBar to restore the widget and colour. OnMouseDown and OnMouseUp bracket a drag, during which
 * Update converts mouse x to 0..255, moves the widget, saves the channel and recolours the model.
 */
using System;
using UnityEngine;

[Serializable]
public class LinePointer4RGB0 : MonoBehaviour
{
    /// <summary>
    /// 1 = red, 2 = green, 3 = blue; any other value makes LoadBar and Update store nothing for
    /// this slider, though they still recolour the model.
    /// </summary>
    public int RGB;
    public GUITexture sliderBar;
    public GUITexture sliderWidget;
    public float minValue;
    public float maxValue = 255f;
    public float currentValueW;
    public float currentValueB;
    public GameObject mainModel;
    public GameObject CustomObj;
    bool connectedToMouse;
    float barWidth;
    float originalMouseX;
    float currentX;
    float halfWidgetWidth;
    float barWidthB;
    float originalMouseXB;
    float currentXB;
    float halfWidgetWidthB;

    public void LoadBar()
    {
        switch (RGB)
        {
            case 1:
                {
                    // Missing keys default to 255, so a never-edited channel starts at full
                    // intensity.
                    if (CustomObj.GetComponent<Custom>()._white) currentValueW = PlayerPrefs.GetInt("RGBModelR", 255);
                    else currentValueB = PlayerPrefs.GetInt("RGBModelRB", 255);
                    break;
                }

            case 2:
                {
                    if (CustomObj.GetComponent<Custom>()._white) currentValueW = PlayerPrefs.GetInt("RGBModelG", 255);
                    else currentValueB = PlayerPrefs.GetInt("RGBModelGB", 255);
                    break;
                }

            case 3:
                {
                    if (CustomObj.GetComponent<Custom>()._white) currentValueW = PlayerPrefs.GetInt("RGBModelB", 255);
                    else currentValueB = PlayerPrefs.GetInt("RGBModelBB", 255);
                    break;
                }
        }

        if (CustomObj.GetComponent<Custom>()._white)
        {
            // The widget's local x is (value - 127.5) / maxValue, which spans -0.5..0.5 for
            // 0..255; only the exact ends 0 and 255 are pushed inward by half the widget's scale
            // to keep it on the bar, e.g. 0 gives -0.5 plus half the widget width.
            if (currentValueW == 0)
            {
                float widgetX = (currentValueW - 127.5f) / maxValue + sliderWidget.transform.localScale.x / 2;
                Vector3 widgetPosition = sliderWidget.transform.localPosition;
                widgetPosition.x = widgetX;
                sliderWidget.transform.localPosition = widgetPosition;
            }
            else if (currentValueW == 255)
            {
                float widgetX = (currentValueW - 127.5f) / maxValue - sliderWidget.transform.localScale.x / 2;
                Vector3 widgetPosition = sliderWidget.transform.localPosition;
                widgetPosition.x = widgetX;
                sliderWidget.transform.localPosition = widgetPosition;
            }
            else
            {
                float widgetX = (currentValueW - 127.5f) / maxValue;
                Vector3 widgetPosition = sliderWidget.transform.localPosition;
                widgetPosition.x = widgetX;
                sliderWidget.transform.localPosition = widgetPosition;
            }

            // The model colour is rebuilt from all three stored channels of the white set, each
            // divided by 255 into Unity's 0..1 range, with full alpha.
            mainModel.GetComponent<Renderer>().material.color = new Color(PlayerPrefs.GetInt("RGBModelR", 255) / 255.0f, PlayerPrefs.GetInt("RGBModelG", 255) / 255.0f, PlayerPrefs.GetInt("RGBModelB", 255) / 255.0f, 1f);
        }
        else
        {
            // Same placement as the white branch, but driven by the separate currentValueB.
            if (currentValueB == 0)
            {
                float widgetX = (currentValueB - 127.5f) / maxValue + sliderWidget.transform.localScale.x / 2;
                Vector3 widgetPosition = sliderWidget.transform.localPosition;
                widgetPosition.x = widgetX;
                sliderWidget.transform.localPosition = widgetPosition;
            }
            else if (currentValueB == 255)
            {
                float widgetX = (currentValueB - 127.5f) / maxValue - sliderWidget.transform.localScale.x / 2;
                Vector3 widgetPosition = sliderWidget.transform.localPosition;
                widgetPosition.x = widgetX;
                sliderWidget.transform.localPosition = widgetPosition;
            }
            else
            {
                float widgetX = (currentValueB - 127.5f) / maxValue;
                Vector3 widgetPosition = sliderWidget.transform.localPosition;
                widgetPosition.x = widgetX;
                sliderWidget.transform.localPosition = widgetPosition;
            }

            // Uses the trailing-B keys, so the two colour sets never overwrite each other.
            mainModel.GetComponent<Renderer>().material.color = new Color(PlayerPrefs.GetInt("RGBModelRB", 255) / 255.0f, PlayerPrefs.GetInt("RGBModelGB", 255) / 255.0f, PlayerPrefs.GetInt("RGBModelBB", 255) / 255.0f, 1f);
        }
    }

    public void Start()
    {
        LoadBar();
    }

    public void OnMouseDown()
    {
        connectedToMouse = true;
        // Only the field pair for the set active at mouse down is filled in, while Update divides
        // by barWidth or barWidthB according to the set active on that frame.
        if (CustomObj.GetComponent<Custom>()._white)
        {
            originalMouseX = Input.mousePosition.x;
            // The sum of the halves is the bar's full x scale, the divisor that turns a mouse
            // offset into a fraction of the bar.
            barWidth = sliderBar.transform.localScale.x / 2 + sliderBar.transform.localScale.x / 2;
        }
        else
        {
            originalMouseXB = Input.mousePosition.x;
            barWidthB = sliderBar.transform.localScale.x / 2 + sliderBar.transform.localScale.x / 2;
        }
    }

    public void OnMouseUp()
    {
        connectedToMouse = false;
    }

    public void Update()
    {
        if (connectedToMouse == true)
        {
            if (CustomObj.GetComponent<Custom>()._white)
            {
                // Same mapping as a 0..255 fraction of the bar; e.g. a bar at 0.5 with scale 0.4
                // has its left edge at 0.3, so a mouse at 0.6 of the screen gives 0.3 * 255 / 0.4
                // = 191.25, placing the widget at (191.25 - 127.5) / 255 = 0.25.
                currentValueW = (maxValue * (Input.mousePosition.x / Screen.width - (sliderBar.transform.position.x - sliderBar.transform.localScale.x / 2))) / barWidth;
                // Clamping makes a drag past either end land exactly on 0 or 255, which is what
                // lets the end cases match.
                currentValueW = Mathf.Clamp(currentValueW, minValue, maxValue);
                if (currentValueW == 0)
                {
                    float widgetX = (currentValueW - 127.5f) / maxValue + sliderWidget.transform.localScale.x / 2;
                    Vector3 widgetPosition = sliderWidget.transform.localPosition;
                    widgetPosition.x = widgetX;
                    sliderWidget.transform.localPosition = widgetPosition;
                }
                else if (currentValueW == 255)
                {
                    float widgetX = (currentValueW - 127.5f) / maxValue - sliderWidget.transform.localScale.x / 2;
                    Vector3 widgetPosition = sliderWidget.transform.localPosition;
                    widgetPosition.x = widgetX;
                    sliderWidget.transform.localPosition = widgetPosition;
                }
                else
                {
                    float widgetX = (currentValueW - 127.5f) / maxValue;
                    Vector3 widgetPosition = sliderWidget.transform.localPosition;
                    widgetPosition.x = widgetX;
                    sliderWidget.transform.localPosition = widgetPosition;
                }

                switch (RGB)
                {
                    case 1:
                        {
                            // The cast truncates, so 191.25 is stored as 191, while the widget
                            // keeps the unrounded position.
                            PlayerPrefs.SetInt("RGBModelR", (int)currentValueW);
                            break;
                        }

                    case 2:
                        {
                            PlayerPrefs.SetInt("RGBModelG", (int)currentValueW);
                            break;
                        }

                    case 3:
                        {
                            PlayerPrefs.SetInt("RGBModelB", (int)currentValueW);
                            break;
                        }
                }

                // Rereading all three prefs picks up the value just saved for this channel along
                // with the values the other two channels have stored.
                mainModel.GetComponent<Renderer>().material.color = new Color(PlayerPrefs.GetInt("RGBModelR", 255) / 255.0f, PlayerPrefs.GetInt("RGBModelG", 255) / 255.0f, PlayerPrefs.GetInt("RGBModelB", 255) / 255.0f, 1f);
            }
            else
            {
                // Mirrors the white branch, writing to the trailing-B keys and dividing by
                // barWidthB.
                currentValueB = (maxValue * (Input.mousePosition.x / Screen.width - (sliderBar.transform.position.x - sliderBar.transform.localScale.x / 2))) / barWidthB;
                currentValueB = Mathf.Clamp(currentValueB, minValue, maxValue);
                if (currentValueB == 0)
                {
                    float widgetX = (currentValueB - 127.5f) / maxValue + sliderWidget.transform.localScale.x / 2;
                    Vector3 widgetPosition = sliderWidget.transform.localPosition;
                    widgetPosition.x = widgetX;
                    sliderWidget.transform.localPosition = widgetPosition;
                }
                else if (currentValueB == 255)
                {
                    float widgetX = (currentValueB - 127.5f) / maxValue - sliderWidget.transform.localScale.x / 2;
                    Vector3 widgetPosition = sliderWidget.transform.localPosition;
                    widgetPosition.x = widgetX;
                    sliderWidget.transform.localPosition = widgetPosition;
                }
                else
                {
                    float widgetX = (currentValueB - 127.5f) / maxValue;
                    Vector3 widgetPosition = sliderWidget.transform.localPosition;
                    widgetPosition.x = widgetX;
                    sliderWidget.transform.localPosition = widgetPosition;
                }

                switch (RGB)
                {
                    case 1:
                        {
                            PlayerPrefs.SetInt("RGBModelRB", (int)currentValueB);
                            break;
                        }

                    case 2:
                        {
                            PlayerPrefs.SetInt("RGBModelGB", (int)currentValueB);
                            break;
                        }

                    case 3:
                        {
                            PlayerPrefs.SetInt("RGBModelBB", (int)currentValueB);
                            break;
                        }
                }

                // Recolours from the non-white set, the same set LoadBar uses when _white is
                // false.
                mainModel.GetComponent<Renderer>().material.color = new Color(PlayerPrefs.GetInt("RGBModelRB", 255) / 255.0f, PlayerPrefs.GetInt("RGBModelGB", 255) / 255.0f, PlayerPrefs.GetInt("RGBModelBB", 255) / 255.0f, 1f);
            }
        }
    }
}
