/*
 * Shows this object's GUIText for five seconds each time show is set to true, then hides it and
 * clears show; timeSet marks that the countdown has started.
 */
using System;
using UnityEngine;

[Serializable]
public class NoteLabel : MonoBehaviour
{
    public bool show;
    float lastTime;
    bool timeSet;

    public void Update()
    {
        if (show)
        {
            if (!timeSet)
            {
                lastTime = Time.time;
                timeSet = true;
                GetComponent<GUIText>().enabled = true;
            }
            else
            {
                if (Time.time >= lastTime + 5)
                {
                    timeSet = false;
                    show = false;
                    GetComponent<GUIText>().enabled = false;
                }
            }
        }
    }
}
