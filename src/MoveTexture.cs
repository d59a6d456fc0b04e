/*
 * Scrolls a background texture diagonally at scrollSpeed per second, choosing one of three shared
 * offsets in GameKeys by the object's tag.
 */
using UnityEngine;

public class MoveTexture : MonoBehaviour {

	public Renderer rend;
	public float scrollSpeed = 5f;

	// Use this for initialization
	void Start ()
	{
		rend = GetComponent<Renderer>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		float offset = Time.deltaTime * scrollSpeed;

		if (rend.gameObject.tag == "Background1") {
			GameKeys.BackgroundScroll1 += new Vector2 (offset, offset);
			// The offset goes on sharedMaterial, so every renderer using that material scrolls;
			// two objects with the same tag each add their own step.
			rend.sharedMaterial.SetTextureOffset ("_MainTex", GameKeys.BackgroundScroll1);
		} else if (rend.gameObject.tag == "Background2") {
			GameKeys.BackgroundScroll2 += new Vector2 (offset, offset);
			rend.sharedMaterial.SetTextureOffset ("_MainTex", GameKeys.BackgroundScroll2);
		} else if (rend.gameObject.tag == "Background3") {
			GameKeys.BackgroundScroll3 += new Vector2 (offset, offset);
			rend.sharedMaterial.SetTextureOffset ("_MainTex", GameKeys.BackgroundScroll3);
		}
	}
}
