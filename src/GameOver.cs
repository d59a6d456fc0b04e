using UnityEngine;

public class GameOver : MonoBehaviour {

	public static GameOver instance;

	public bool isGameOver;

	void Awake () {
		instance = this;
	}

	/// <summary>
	/// Called by the game scene when the ball is lost: counts the game, then stores and reports the
	/// best score, which may open a popup.
	/// </summary>
	public void ShowGameOver () {
		isGameOver = true;
		GameController.instance.IncreaseGamePlayCounter ();
		GameController.instance.SubmitHighScoreToLeaderBoard ();
	}
}
