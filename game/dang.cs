/*
 * Declares an empty Unity component whose constructor and Main do nothing.
 */
using UnityEngine;

[System.Serializable]
public class dang : MonoBehaviour {
	public dang () {
	}

	public virtual void  Main () {
	}
}
