/*
 * Holds a GameObject reference, two Vector2 values and a flag for other code to set and read.
 */
using UnityEngine;

public class Keeper : MonoBehaviour
{
 
 public GameObject @object;
 public Vector2 position, KEY;
	public bool DBMV;


                  public GameObject keptObject;

public void OnTriggerStay(Collider trigger){
}
 public void OnTriggerExit(Collider trigger){
	}

}
