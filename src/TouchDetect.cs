/*
 * Turns taps on tagged 3D buttons into actions. Each instance listens to MySwipe touches, raycasts
 * from the touch point and reacts only when the hit object's tag equals its own, so many instances
 * can share the same gestures. Touch begin scales a button-layer object up and pauses camera
 * scrolling. Touch end restores both and, if the release still hits the same tag, runs the action
 * chosen by that tag. Some tags also subscribe to ad and animation events for their follow-up
 * steps.
 */
using UnityEngine;

public class TouchDetect : MonoBehaviour {

	public delegate void MyTouchDetect(int touch);
	/// <summary>
	/// Raised by LoadCharacterNo with the character number 1 to 25 when a purchased character is
	/// picked.
	/// </summary>
	public static event MyTouchDetect MyTouchDetectSelectAtIndex;

	Ray rayDetect;
	RaycastHit hit;
	bool isTouchBegun = false;
	LayerMask touchLayerMask;

	void OnEnable () {

		// Only Button6 objects take the video-dismissed reward, and only Button8 objects wait for
		// the reverse animation. OnDisable removes the same handlers, so static events stop
		// calling a disabled object.
		if (gameObject.CompareTag ("Button6")) {
			MyChartboostAd.MyChartboostVideoDismissed += MyChartboostVideoDismissed;
		} else if (gameObject.CompareTag ("Button8")) {
			AnimationController.MyAnimationControllerReversedHomeOrGameoverAnimationCompleted += MyAnimationControllerReversedHomeOrGameoverAnimationCompleted;
		}
		MySwipe.GestureTouchBegin += GestureTouchBegin;
		MySwipe.GestureTouchEnd += GestureTouchEnd;
	}

	void OnDisable () {


		if (gameObject.CompareTag ("Button6")) {
			MyChartboostAd.MyChartboostVideoDismissed -= MyChartboostVideoDismissed;
		} else if (gameObject.CompareTag ("Button8")) {
			AnimationController.MyAnimationControllerReversedHomeOrGameoverAnimationCompleted -= MyAnimationControllerReversedHomeOrGameoverAnimationCompleted;
		}
		MySwipe.GestureTouchBegin -= GestureTouchBegin;
		MySwipe.GestureTouchEnd -= GestureTouchEnd;
	}

	void Update () {
	}

	void GestureTouchBegin(object[] list)
	{
		// Because && binds tighter than ||, this blocks the touch when a rate or unlock popup is
		// up on the game-over screen, or whenever an animation is running.
		if (GameOver.instance != null && GameOver.instance.isGameOver && (RateUs.instance.isRateUsPopedUp || UnlockCharacterPopUp.instance.isUnlockCharPopedUp) || AnimationController.instance.isAnimationRunning)
		{	return;	}

		rayDetect = Camera.main.ScreenPointToRay((Vector2)list[1]);
		if (Physics.Raycast(rayDetect, out hit))
		{
			string t = hit.collider.gameObject.tag;
			if(!hit.collider.gameObject.CompareTag(gameObject.tag))
			{
				return;
			}

			// The layer is kept in the field so GestureTouchEnd can undo the button effects for
			// the same press.
			touchLayerMask = hit.collider.gameObject.layer;
			if(touchLayerMask == GameKeys.layerButton)
			{
				iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1.2f,1.2f,1.2f), "Time", 0.5f, "isLocal", true));
				SwipeCamera.ScrollEnable = false;
			}
			
			if (t == gameObject.tag)
			{
				isTouchBegun = true;
			}
			GameController.instance.playButtonTapClip();

		}
	}

	void GestureTouchEnd(object[] list)
	{
		if (GameOver.instance != null && GameOver.instance.isGameOver)
		{
			if(RateUs.instance.isRateUsPopedUp || UnlockCharacterPopUp.instance.isUnlockCharPopedUp)
			{	return;	}
		}


		rayDetect = Camera.main.ScreenPointToRay((Vector2)list[1]);

		// A release without a matching press on this object ends here. Clearing the flag afterward
		// means one press yields at most one action.
		if(!isTouchBegun)
		{
			return;
		}

		isTouchBegun = false;
		// Scale and scrolling are restored before the second raycast, so they reset even when the
		// finger lifts away from the button.
		if(touchLayerMask == GameKeys.layerButton)
		{
			iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1f,1f,1f), "Time", 0.2f, "isLocal", true));
			SwipeCamera.ScrollEnable = true;
		}

		if (Physics.Raycast(rayDetect, out hit))
		{
			string t = hit.collider.gameObject.tag;
			if(!hit.collider.gameObject.CompareTag(gameObject.tag))
			{
				return;
			}

			if (t == "Button1")
			{
				//ShowArchievments
				GameCenter.ShowArchivements();
			}
			else if (t == "Button2")
			{
				//ShowLeaderBoard
				GameCenter.ShowLeaderBoard();
			}
			else if (t == "Button3")
			{
				SocialSharing.ShareOnSociaMedia();
			}
			else if (t == "Button4")
			{
				//Like Button
				Application.OpenURL(GameKeys.TinyURL);

			}
			else if (t == "Button5")
			{
				SoundOnOff.instance.changeSound();
			}
			else if (t == "Button6")
			{
				// With int bounds, Random.Range excludes the max, so this is an even 0-or-1 choice
				// of which ad provider to try first. It falls back to the other provider when the
				// first has no ad.
				if(Random.Range(0,2) == 1){
					Debug.Log("MyChartboostAd Ads Awailable");
					if(MyChartboostAd.hasChartboostVideoAd())
					{
						MyChartboostAd.ShowChartboostVideoAds();
					}
					else if(MyAdColonyAds.IsAdColonyAdsAvailable())
					{
						MyAdColonyAds.ShowAdColonyAds();
					}
				}else{
					Debug.Log("MyAdColonyAds Ads Awailable");
					if(MyAdColonyAds.IsAdColonyAdsAvailable())
					{
						MyAdColonyAds.ShowAdColonyAds();
					}
					else if (MyChartboostAd.hasChartboostVideoAd())
					{
						MyChartboostAd.ShowChartboostVideoAds();
					}
				
				}
			
			}

			else if (t == "Button7")
			{
				LoadGameScreen(0);
			}
			else if (t == "Button8")
			{
				// Stores this tag so that only this button's completion handler loads scene 2 when
				// the reverse animation ends.
				AnimationController.instance.TagOfCallingObject = gameObject.tag;
				LoadHomeScreenHideAnimation();
			}
				
			else if (t == "ButtonBack"){
				LoadGameScreen(0);
			}
			else if (t == "ButtonBuy"){
				UnlockCharacter();
			}		
			else if (t == "Char1"){
				LoadCharacterNo(1);
			}
			else if (t == "Char2"){
				LoadCharacterNo(2);
			}
			else if (t == "Char3"){
				LoadCharacterNo(3);
			}
			else if (t == "Char4"){
				LoadCharacterNo(4);
			}
			else if (t == "Char5"){
				LoadCharacterNo(5);
			}
			else if (t == "Char6"){
				LoadCharacterNo(6);
			}
			else if (t == "Char7"){
				LoadCharacterNo(7);
			}
			else if (t == "Char8"){
				LoadCharacterNo(8);
			}
			else if (t == "Char9"){
				LoadCharacterNo(9);
			}
			else if (t == "Char10"){
				LoadCharacterNo(10);
			}
			else if (t == "Char11"){
				LoadCharacterNo(11);
			}
			else if (t == "Char12"){
				LoadCharacterNo(12);
			}
			else if (t == "Char13"){
				LoadCharacterNo(13);
			}
			else if (t == "Char14"){
				LoadCharacterNo(14);
			}
			else if (t == "Char15"){
				LoadCharacterNo(15);
			}
			else if (t == "Char16"){
				LoadCharacterNo(16);
			}
			else if (t == "Char17"){
				LoadCharacterNo(17);
			}
			else if (t == "Char18"){
				LoadCharacterNo(18);
			}
			else if (t == "Char19"){
				LoadCharacterNo(19);
			}
			else if (t == "Char20"){
				LoadCharacterNo(20);
			}
			else if (t == "Char21"){
				LoadCharacterNo(21);
			}
			else if (t == "Char22"){
				LoadCharacterNo(22);
			}
			else if (t == "Char23"){
				LoadCharacterNo(23);
			}
			else if (t == "Char24"){
				LoadCharacterNo(24);
			}
			else if (t == "Char25"){
				LoadCharacterNo(25);
			}

		}
	}

	void LoadGameOverHideAnimation()
	{
		AnimationController.instance.RestrtAnimation();
	}

	void LoadHomeScreenHideAnimation()
	{
		AnimationController.instance.HomeScreenReversedAnimation();
	}

	void LoadGameScreen(int i)
	{
		Application.LoadLevel(i);
	}

	void MyChartboostVideoDismissed(int reward)
	{
		GameController.instance.AddTotalCoin(reward);
	}

	void MyAnimationControllerReversedHomeOrGameoverAnimationCompleted()
	{
		if (AnimationController.instance.TagOfCallingObject != gameObject.tag)
		{	return;	}

		LoadGameScreen(2);
	}

	public void LoadCharacterNo(int charIndx)
	{
		// Selection needs the camera nearly still (x speed at most 0.1) and the focused object to
		// carry this tag. An unpurchased character is offered for unlock instead.
		if (Mathf.Abs(SwipeCamera.rbody.velocity.x) <= 0.1 && ZoomByCollision.currentObject.tag == gameObject.tag)
		{
	        if (ZoomByCollision.currentObject.GetComponent<SetSelected>().isPurchased)
			{
				if(MyTouchDetectSelectAtIndex != null)
				{
					MyTouchDetectSelectAtIndex(charIndx);
				}
	        }else
	        {
	            ZoomByCollision.currentObject.GetComponent<SetSelected>().UnlockThisCharacter();
	        }
		}
	}

	void UnlockCharacter()
	{
    	ZoomByCollision.currentObject.GetComponent<SetSelected>().UnlockThisCharacter();
	}
}
