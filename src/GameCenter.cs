using UnityEngine;

/// <summary>
/// Leaderboard and achievements through Social. A reported achievement is marked in
/// GameKeys.achievementDic, so it is reported once.
/// </summary>
public static class GameCenter {

	public static void ReportScoreToLeaderboard (int score) {
		Social.ReportScore (score, GameKeys.leaderboard_high_score, success => { });
	}

	public static void ReportAchiementToLeaderboard (string achievementID) {
		Social.ReportProgress (achievementID, 100.0, success => {
			if (success) {
				GameKeys.achievementDic [achievementID] = true;
			}
		});
	}

	public static void ShowArchivements () {
		Social.ShowAchievementsUI ();
	}

	public static void ShowLeaderBoard () {
		Social.ShowLeaderboardUI ();
	}
}
