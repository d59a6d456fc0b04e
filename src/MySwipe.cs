using UnityEngine;

/// <summary>
/// Turns the pointer into begin, move and end gestures. list[0] is the finger (0); list[1] is the
/// pointer position on begin and end, and the movement since the last frame on move.
/// </summary>
public class MySwipe : MonoBehaviour {

	public delegate void MySwipeGesture(object[] list);
	public static event MySwipeGesture GestureTouchBegin;
	public static event MySwipeGesture GestureTouchMove;
	public static event MySwipeGesture GestureTouchEnd;

	Vector2 lastPosition;

	void Update () {
		Vector2 position = Input.mousePosition;

		if (Input.GetMouseButtonDown (0)) {
			if (GestureTouchBegin != null) {
				GestureTouchBegin (new object[] { 0, position });
			}
		} else if (Input.GetMouseButton (0)) {
			Vector2 delta = new Vector2 (position.x - lastPosition.x, position.y - lastPosition.y);
			if ((delta.x != 0 || delta.y != 0) && GestureTouchMove != null) {
				GestureTouchMove (new object[] { 0, delta });
			}
		}

		if (Input.GetMouseButtonUp (0) && GestureTouchEnd != null) {
			GestureTouchEnd (new object[] { 0, position });
		}

		lastPosition = position;
	}
}
