/*
 * Animates a text or background object with iTween: it scales the object to finalScale, fades it
 * out, and moves it by distance along one axis. The move runs either once before the object
 * destroys itself or back and forth in a loop.
 */
using UnityEngine;

public class MoveBackroundObj : MonoBehaviour {

	public float speed = 5f;
	public float finalScale = 1f;
	public bool isDestroyOnComplete;		// set false for background, and true for bonus text
	public float distance = 20f;
	public string direction = "x";
	public bool isStartScale = true;

	float time;
	// Use this for initialization
	void Start ()
	{
		if (isStartScale) {
			// Picks white text on dark main colors and black on light ones; an average of exactly
			// 0.5 counts as dark.
			if (CalculateAvarageColor (GameKeys.MAINCOLOR) <= 0.5) {
				GetComponent<TextMesh> ().color = Color.white;
			} else {
				GetComponent<TextMesh> ().color = Color.black;
			}
		}
		iTween.FadeTo (gameObject,iTween.Hash("alpha",1,"Time",0));
		iTween.ScaleTo (gameObject,iTween.Hash("scale",new Vector3(finalScale,finalScale,finalScale),"Time",speed,"isLocal",true));
		iTween.FadeTo (gameObject,iTween.Hash("alpha",0,"Time",speed));

		if (isDestroyOnComplete) {
			iTween.MoveBy (gameObject,iTween.Hash(direction,distance,"time",speed,"easeType",iTween.EaseType.linear,"onComplete","DestroySelf","isLocal",false));
		} else {
			iTween.MoveBy (gameObject,iTween.Hash(direction,distance,"time",speed,"easeType",iTween.EaseType.linear, "loopType" , iTween.LoopType.pingPong,"isLocal",true));
		}

	}

	void Update()
	{
		if (!isStartScale) {
			return;
		}
		time += Time.deltaTime;
		// After a fifth of speed, which is 1 second at the default 5, alpha drops by the frame
		// time each frame, so the text takes about one more second to vanish.
		if (time > speed * 0.2f) {
			Color c =GetComponent<TextMesh> ().color;
			GetComponent<TextMesh> ().color = new Color (c.r,c.g,c.b,c.a - Time.deltaTime);
		}
	}

	void DestroySelf()
	{
		Destroy (this.GetComponent<MeshRenderer> ().material);
		Destroy (gameObject);
	}

    float CalculateAvarageColor(Color color)
    {
        return ((color.r + color.b + color.g) / 3);
    }

}
