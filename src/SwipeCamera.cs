/*
 * Scrolls this object along world x from MySwipe drags and lets its Rigidbody carry a fling after
 * release. Update then pulls it back to minScrollX or maxScrollX, or, once it has slowed, onto the
 * x of ZoomByCollision.currentObject. The static ScrollEnable gates dragging, and rbody is static
 * so other scripts can read the scroll speed.
 */
using UnityEngine;

public class SwipeCamera : MonoBehaviour {

    public float smothing = 5f;
    public float minScrollX = -51f;
    public float maxScrollX = 42f;

    public static bool ScrollEnable = false;


	public Transform[] characterPositions;
	public int currentCharIndex = 0;
	public GameObject currentColider;

	//for scroll
    private Vector3 velocityCamera;
    private float finalMove = 0f;
    private bool touchEnded = false;
    private float time = 0f;
    public static Rigidbody rbody;

    void OnEnable()
    {
        MySwipe.GestureTouchBegin += GestureTouchBegin;
        MySwipe.GestureTouchMove += GestureTouchMove;
        MySwipe.GestureTouchEnd += GestureTouchEnd;
    }

    void OnDisable()
    {
        MySwipe.GestureTouchBegin -= GestureTouchBegin;
        MySwipe.GestureTouchMove -= GestureTouchMove;
        MySwipe.GestureTouchEnd -= GestureTouchEnd;
    }

    void Start()
    {
        rbody = GetComponent<Rigidbody>();
    }

    void Update()
    {
        if (transform.position.x <= minScrollX && touchEnded)
        {
            rbody.velocity = Vector3.zero;
            // Vector3.Lerp clamps t to 1, so with smothing 5 and a 0.016 s frame the factor is 8
            // and the position lands on the limit in a single frame.
            transform.position = Vector3.Lerp(this.transform.position, new Vector3(minScrollX, transform.position.y, this.transform.position.z), smothing * 100.0f * Time.deltaTime);
        }

        if (transform.position.x >= maxScrollX && touchEnded)
        {
            rbody.velocity = Vector3.zero;
            transform.position = Vector3.Lerp(this.transform.position, new Vector3(maxScrollX, transform.position.y, this.transform.position.z), smothing * 100.0f * Time.deltaTime);
        }


        // Once a released fling has slowed to at most 1 unit/s in x, it is stopped and the
        // position moves to the focused object's x, so scrolling settles on an item.
        if (Mathf.Abs(rbody.velocity.x) <= 1f && touchEnded)
        {
            rbody.velocity = Vector3.zero;
            transform.position = Vector3.Lerp(this.transform.position, new Vector3(ZoomByCollision.currentObject.transform.position.x, transform.position.y, this.transform.position.z), smothing * 100.0f * Time.deltaTime);
        }

         //Editor
        if(Application.isEditor)
        {
	        // In the editor the mouse scroll delta stands in for a drag every frame, with
	        // ScrollEnable forced on.
	        object[] list = {0, Input.mouseScrollDelta};
	        ScrollEnable = true;
			GestureTouchMove(list);
        }
    }
    
    void GestureTouchBegin(object[] list)
    {
        finalMove = 0;
        touchEnded = false;
		velocityCamera  = Vector3.zero;
		rbody.velocity = velocityCamera;
    }

    void GestureTouchMove(object[] list)
    {
        if (!ScrollEnable)
        {
            return;
        }

        touchEnded = false;
        Vector2 touchDeltaPosition = (Vector2)list[1];
        
        // Takes whichever delta axis moved more; for example (3, -7) gives -7, and with smothing 5
        // the object moves +35 in x.
        finalMove = Mathf.Abs(touchDeltaPosition.x) > Mathf.Abs(touchDeltaPosition.y) ? touchDeltaPosition.x : touchDeltaPosition.y;
        transform.Translate(-finalMove * smothing, 0f, 0f, Space.World);
    }

    void GestureTouchEnd(object[] list)
    {
        
        touchEnded = true;

        if (transform.position.x <= minScrollX || transform.position.x >= maxScrollX)
        {
            rbody.velocity = Vector3.zero;
            return;
        }

		// An impulse changes velocity by impulse divided by mass, so multiplying by mass makes the
		// x velocity change equal -finalMove whatever the mass.
		rbody.AddForce(new Vector3(-1 * finalMove * rbody.mass, 0f, 0f), ForceMode.Impulse);
    }

    void EnableTouch()
    {
        ScrollEnable = true;
    }
}
