/*
 * Keeps this object at viewport point PosValue of the main camera, refreshed each frame so it
 * follows camera motion.
 */
using UnityEngine;

public class WorldToScreenPos : MonoBehaviour {
	public Vector3 PosValue = new Vector3 (0, 1, 0.25f);
	void Start () {
		transform.position = Camera.main.ViewportToWorldPoint (PosValue);
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = Camera.main.ViewportToWorldPoint (PosValue);
	}
}
