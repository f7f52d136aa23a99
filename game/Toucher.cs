/*
 * Component with no behaviour; its only method, Main, is empty.
 */
using System;
using UnityEngine;

[Serializable]
public class Toucher : MonoBehaviour
{
  public virtual void Main()
  {
  }
}
