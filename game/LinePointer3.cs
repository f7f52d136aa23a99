/*
 * Drives a drag slider that picks one of six preset values (0, 5, 10, 15, 30 or 60), stores it in
 * the FirstMoveTime player pref and shows it in the myValueImiter text. OnMouseDown starts a drag
 * and records the bar width, and OnMouseUp ends it. While the drag flag is set, Update turns the
 * mouse x into a value, snaps it to a tick and moves the widget. The slider responds only while
 * the GameTime pref is non-zero; otherwise its pointerText label is greyed out.
 */
using System;
using UnityEngine;

[Serializable]
public class LinePointer3 : MonoBehaviour
{
    public GUITexture sliderBar;
    public GUITexture sliderWidget;
    public float minValue;
    public float maxValue = 100f;
    public float currentValue;
    public GameObject myValueImiter;
    bool connectedToMouse;
    float originalX;
    float originalMouseX;
    float currentX;
    float halfWidgetWidth;

    public void Start()
    {
        Debug.Log(transform.Find("pointerText").GetComponent<GUIText>().color);
        // Resets the stored choice to 1 on every start, so the pref holds 1 until the slider is
        // dragged onto another tick.
        PlayerPrefs.SetInt("FirstMoveTime", 1);
    }

    public void OnMouseDown()
    {
        connectedToMouse = true;
        originalMouseX = Input.mousePosition.x;
        // Adding the two halves gives the bar's full x scale, which Update uses as the divisor
        // that turns a mouse offset into a fraction of the bar.
        originalX = sliderBar.transform.localScale.x / 2 + sliderBar.transform.localScale.x / 2;
    }

    public void OnMouseUp()
    {
        connectedToMouse = false;
    }

    public void Update()
    {
        if (PlayerPrefs.GetInt("GameTime", 0) != 0)
        {
            transform.Find("pointerText").GetComponent<GUIText>().color = new Color(1f, 1f, 1f, 1f);
            if (connectedToMouse)
            {
                // Mouse x as a fraction of screen width, minus the bar's left edge, scaled by
                // maxValue over the bar width; e.g. a bar at 0.5 with scale 0.4 has its left edge
                // at 0.3, so a mouse at 0.54 of the screen gives 0.24 * 100 / 0.4 = 60.
                currentValue = (maxValue * (Input.mousePosition.x / Screen.width - (sliderBar.transform.position.x - sliderBar.transform.localScale.x / 2))) / originalX;
                // Shifting by 50 centres the value on the bar, so the clamp keeps it within
                // minValue - 50 to maxValue - 50.
                currentValue -= 50;
                currentValue = Mathf.Clamp(currentValue, minValue - 50, maxValue - 50);
                // Rounds to the nearest ten on the 0..100 scale; e.g. a centred value of 13 gives
                // 63, and 6.3 rounds to 6, so trackValue is 60.
                var trackValue = Convert.ToInt32((currentValue + 50) / 10) * 10;
                // Only the even tens map to a choice; 10, 30, 50, 70 and 90 match no case and
                // leave the stored pref and label as they were.
                switch (trackValue)
                {
                    case 0:
                        {
                            PlayerPrefs.SetInt("FirstMoveTime", 1);
                            myValueImiter.GetComponent<GUIText>().text = "0";
                            break;
                        }

                    case 20:
                        {
                            PlayerPrefs.SetInt("FirstMoveTime", 5);
                            myValueImiter.GetComponent<GUIText>().text = "5";
                            break;
                        }

                    case 40:
                        {
                            PlayerPrefs.SetInt("FirstMoveTime", 10);
                            myValueImiter.GetComponent<GUIText>().text = "10";
                            break;
                        }

                    case 60:
                        {
                            PlayerPrefs.SetInt("FirstMoveTime", 15);
                            myValueImiter.GetComponent<GUIText>().text = "15";
                            break;
                        }

                    case 80:
                        {
                            PlayerPrefs.SetInt("FirstMoveTime", 30);
                            myValueImiter.GetComponent<GUIText>().text = "30";
                            break;
                        }

                    case 100:
                        {
                            PlayerPrefs.SetInt("FirstMoveTime", 60);
                            myValueImiter.GetComponent<GUIText>().text = "60";
                            break;
                        }
                }

                // Uses the same filter as the switch, so the widget jumps only to the six ticks
                // and stays at the last tick reached between them; (trackValue - 50) / maxValue
                // spans -0.5..0.5 in the bar's local x with the default maxValue.
                if (trackValue % 20 == 0)
                {
                    if (trackValue == 0)
                    {
                        // At the left end the widget is pushed in by half its width so it stays
                        // inside the bar; e.g. trackValue 0 gives -0.5 plus half the widget scale.
                        Vector3 widgetPosition = sliderWidget.transform.localPosition;
                        widgetPosition.x = (trackValue - 50) / maxValue + sliderWidget.transform.localScale.x / 2;
                        sliderWidget.transform.localPosition = widgetPosition;
                    }
                    else if (trackValue == 100)
                    {
                        Vector3 widgetPosition = sliderWidget.transform.localPosition;
                        widgetPosition.x = (trackValue - 50) / maxValue - sliderWidget.transform.localScale.x / 2;
                        sliderWidget.transform.localPosition = widgetPosition;
                    }
                    else
                    {
                        Vector3 widgetPosition = sliderWidget.transform.localPosition;
                        widgetPosition.x = (trackValue - 50) / maxValue;
                        sliderWidget.transform.localPosition = widgetPosition;
                    }

                }
            }
        }
        else
        {
            transform.Find("pointerText").GetComponent<GUIText>().color = new Color(0.267f, 0.267f, 0.267f, 1f);
        }
    }
}
