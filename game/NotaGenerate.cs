/*
 * Keeps a list of numbered move lines in step with the move list held by the Scriptings component
 * on the Script2 object. Each frame it compares that list with the last one seen. On a change it
 * converts it with c0_put_to_PGN, cuts the result at every '.', rebuilds one line per move number
 * and writes the newest eleven lines to both the Text and Shadow children.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class NotaGenerate : MonoBehaviour
{
    public string lastMlist;
    public List<string> text = new List<string>();

    public void Update()
    {
        if (lastMlist != GameObject.Find("Script2").GetComponent<Scriptings>().C0.c0_moveslist)
        {
            lastMlist = GameObject.Find("Script2").GetComponent<Scriptings>().C0.c0_moveslist;
            text.Clear();
            var PGN = GameObject.Find("Script2").GetComponent<Scriptings>().C0.c0_put_to_PGN(lastMlist);
            var split = PGN.Split('.');
            if (split.Length > 0)
            {
                // Each piece after the first ends with the next move number, so that number is
                // taken from the end of the previous piece; e.g. "1. e4 e5 2. Nf3 " splits into
                // "1", " e4 e5 2", " Nf3 ", which become "1.  e4 e5 " and "2.  Nf3".
                for (var i = 1; i < split.Length; i++)
                {
                    // Piece 9 ends with "10", so two characters are trimmed, while its own number
                    // is still the single digit "9". The last piece has no next number, only its
                    // trailing space.
                    if (i == 9)
                    {
                        split[i] = split[i - 1][split[i - 1].Length - 1] + ". " + split[i];
                        text.Add(split[i].Substring(0, split[i].Length - (i == split.Length - 1 ? 1 : 2)));
                    }
                    else if (i >= 10 && i < 100)
                    {
                        split[i] = split[i - 1].Substring(split[i - 1].Length - 2, 2) + ". " + split[i];
                        text.Add(split[i].Substring(0, split[i].Length - (i == split.Length - 1 ? 1 : 2)));
                    }
                    else
                    {
                        split[i] = split[i - 1][split[i - 1].Length - 1] + ". " + split[i];
                        text.Add(split[i].Substring(0, split[i].Length - 1));
                    }
                }
            }

            transform.Find("Text").GetComponent<GUIText>().text = "";
            transform.Find("Shadow").GetComponent<GUIText>().text = "";
            var j = 0;
            // From eleven lines up, only the newest eleven are shown.
            if (text.Count >= 11)
            {
                j = text.Count - 11;
            }

            for (var i = j; i < text.Count; i++)
            {
                transform.Find("Text").GetComponent<GUIText>().text += (text[i] + "\n");
                transform.Find("Shadow").GetComponent<GUIText>().text += (text[i] + "\n");
            }
        }
    }
}
