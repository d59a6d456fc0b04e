/*
 * Enlarges a player-layer object and lowers it while it is inside this trigger, then tweens it
 * back on exit with iTween. The last object to enter is kept in a static field that other code can
 * read.
 */
using UnityEngine;

public class ZoomByCollision : MonoBehaviour {

	public Transform button3Pos;
	
	private float yPos;

	public float zooming = 3;
	public float translate = 5;
	public float smothing = 5;
	public float zoomingInterval = 0.1f;

	private float originlaScale = 2;
	public static GameObject currentObject;
	// Use this for initialization
	void Start () {
		// The baseline height is read once, so later moves of button3Pos do not change either
		// tween target.
		yPos = button3Pos.position.y;
	}
	
	 void OnTriggerEnter(Collider other){
		if(other.gameObject.layer == GameKeys.layerPlayer){
			currentObject = other.gameObject;
			currentObject.GetComponent<SetSelected>().CheckIsCharacterUnclocked();
			iTween.ScaleTo(other.gameObject,iTween.Hash("scale",new Vector3(zooming,zooming,zooming),"Time",zoomingInterval,"isLocal",true));
			// The target is world y, not a step from the object's current height; with translate 5
			// it is yPos minus 5.
			iTween.MoveTo(other.gameObject,iTween.Hash("y",yPos - translate,"Time",zoomingInterval,"isLocal",false));
			
		}
	}
	void OnTriggerStay(Collider other){
	}
	void OnTriggerExit(Collider other){
		if(other.gameObject.layer == GameKeys.layerPlayer){
			iTween.ScaleTo(other.gameObject,iTween.Hash("scale",new Vector3(originlaScale,originlaScale,originlaScale),"Time",zoomingInterval,"isLocal",true));
			// Exit goes back to originlaScale and the baseline yPos from Start.
			iTween.MoveTo(other.gameObject,iTween.Hash("y",yPos,"Time",zoomingInterval/2,"isLocal",false));
			
		}
	}
}
