/*
 * Unity component holding a flag and an object reference; Clear destroys that object and resets
 * both fields.
 */
using UnityEngine;

[System.Serializable]
public partial class deadPoint : MonoBehaviour {
	public bool holded;
	public GameObject killed;

	public deadPoint () {
	}

	public virtual void  Clear () {
		holded = false;
		Destroy (this.killed);
		this.killed = null;
	}

	public virtual void  Main () {
	}
}
