/*
 * Pulses this object's GUITexture alpha while the component runs. Update starts Blink whenever
 * finish is true. Blink clears finish at once, so only one runs at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class blinking : MonoBehaviour
{
  public bool finish = true;
  public virtual void Start()
  {
  }

  public virtual void Update()
  {
    if (finish)
    {
      StartCoroutine(Blink());
    }
  }

  /// <summary>
  /// Each loop lerps from the alpha read at its start toward its target as t grows by frame time,
  /// over about one second each: first 0.6, then 0.2.
  /// </summary>
  public virtual IEnumerator Blink()
  {
    finish = false;
    var alpha = ((GUITexture)GetComponent(typeof(GUITexture))).color.a;
    var t = 0f;
    while (t < 1)
    {
      GetComponent<GUITexture>().color = new Color(1, 1, 1, Mathf.Lerp(alpha, 0.6f, t));
      yield return null;
      t += Time.deltaTime;
    }

    alpha = ((GUITexture)GetComponent(typeof(GUITexture))).color.a;
    t = 0f;
    while (t < 1)
    {
      GetComponent<GUITexture>().color = new Color(1, 1, 1, Mathf.Lerp(alpha, 0.2f, t));
      yield return null;
      t += Time.deltaTime;
    }

    finish = true;
  }

  public virtual void Main()
  {
  }
}
