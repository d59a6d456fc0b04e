/*
 * iTween moves this object by distance along y, upward for the home screen and downward for a
 * restart, over animationTime with linear easing. isAnimationRunning is set before the tween
 * starts; the onComplete callback ReversedAnimationCompleted clears it and only then raises the
 * static event. The static instance is whichever AnimationController woke last.
 */
using UnityEngine;

/// <summary>
/// Slides the home or game-over screen away. While it runs, touches are ignored; at its end every
/// subscriber hears MyAnimationControllerReversedHomeOrGameoverAnimationCompleted.
/// </summary>
public class AnimationController : MonoBehaviour {

	public static AnimationController instance;

	public delegate void MyAnimationController();
	public static event MyAnimationController MyAnimationControllerReversedHomeOrGameoverAnimationCompleted;

	public bool isAnimationRunning;
	public string TagOfCallingObject;

	public float animationTime = 0.5f;
	public float distance = 20f;

	void Awake () {
		instance = this;
	}

	public void HomeScreenReversedAnimation () {
		ReversedAnimation (distance);
	}

	public void RestrtAnimation () {
		ReversedAnimation (-distance);
	}

	void ReversedAnimation (float y) {
		isAnimationRunning = true;
		iTween.MoveBy (gameObject, iTween.Hash ("y", y, "time", animationTime, "easeType", iTween.EaseType.linear, "onComplete", "ReversedAnimationCompleted"));
	}

	void ReversedAnimationCompleted () {
		isAnimationRunning = false;
		if (MyAnimationControllerReversedHomeOrGameoverAnimationCompleted != null) {
			MyAnimationControllerReversedHomeOrGameoverAnimationCompleted ();
		}
	}
}
