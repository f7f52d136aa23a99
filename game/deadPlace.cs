/*
 * Holds only two public fields, trig and typeHold, with no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class deadPlace : MonoBehaviour
{
  public bool trig;
  public int typeHold;
  public virtual void Main()
  {
  }
}
