/*
 * Shows the top three entries of a PlayJam leaderboard plus the local best score. Each time the
 * object is enabled, it hides the three name labels and requests the top 50. The success event
 * fills names and scores for up to three entries and shows the position labels, while the failure
 * event shows an unavailable label and hides the positions. Handlers are subscribed in Start and
 * removed in OnDestroy, and every label is looked up by its fixed object name on each call.
 */
using System;
using UnityEngine;

public class GameStickLeaderboards : MonoBehaviour {
	
	private const string ALL_TIME_BEST_PREF = "all time best score";
	
	public PlayJamUnity.LeaderboardDataItem[] leaderboard = null;
	
	void Start () {
		PlayJamUnity.PlayJamServices.events.OnLeaderBoardGetTop50Success += this.MyOnLeaderboardGetTop50Success;
		PlayJamUnity.PlayJamServices.events.OnDatabaseFailed += this.OnDatabaseFailed;
		
		tk2dTextMesh textMesh = GameObject.Find("LeaderboardUnavailable").GetComponent<tk2dTextMesh>();
		SetTextMeshAlpha(textMesh, 0);
	}
	
	void OnDestroy () {
		PlayJamUnity.PlayJamServices.events.OnLeaderBoardGetTop50Success -= this.MyOnLeaderboardGetTop50Success;
		PlayJamUnity.PlayJamServices.events.OnDatabaseFailed -= this.OnDatabaseFailed;
	}

	/// <summary>
	/// Writes the alpha, then calls Commit so the tk2d mesh takes the change.
	/// </summary>
	void SetTextMeshAlpha(tk2dTextMesh _textMesh, int _alpha) {
		Color color = _textMesh.color;
		color.a = _alpha;
		_textMesh.color = color;
		_textMesh.Commit();
	}
	
	void OnEnable() {
      	tk2dTextMesh textMesh;
		textMesh = GameObject.Find("LeaderboardName1").GetComponent<tk2dTextMesh>();
		SetTextMeshAlpha(textMesh, 0);
		textMesh = GameObject.Find("LeaderboardName2").GetComponent<tk2dTextMesh>();
		SetTextMeshAlpha(textMesh, 0);
		textMesh = GameObject.Find("LeaderboardName3").GetComponent<tk2dTextMesh>();
		SetTextMeshAlpha(textMesh, 0);

		
		// Requests again on every enable, so showing the panel again refreshes it.
		PlayJamUnity.PlayJamServices.LeaderBoard_GetTop50 (0);
    }
	
	// Update is called once per frame
	void Update () {
	}
	
	void MyOnLeaderboardGetTop50Success(PlayJamUnity.LeaderboardData data) {
		leaderboard = data.GetEntries();
		tk2dTextMesh textMesh;
		
		textMesh = GameObject.Find("LeaderboardUnavailable").GetComponent<tk2dTextMesh>();
		SetTextMeshAlpha(textMesh, 0);
		textMesh = GameObject.Find("LeaderboardPosition1").GetComponent<tk2dTextMesh>();
		SetTextMeshAlpha(textMesh, 255);
		textMesh = GameObject.Find("LeaderboardPosition2").GetComponent<tk2dTextMesh>();
		SetTextMeshAlpha(textMesh, 255);
		textMesh = GameObject.Find("LeaderboardPosition3").GetComponent<tk2dTextMesh>();
		SetTextMeshAlpha(textMesh, 255);
		
		if (leaderboard.Length >= 1) {
			textMesh = GameObject.Find("LeaderboardName1").GetComponent<tk2dTextMesh>();
			textMesh.text = leaderboard[0].userPlayTag;
			SetTextMeshAlpha(textMesh, 255);
			textMesh = GameObject.Find("LeaderboardScore1").GetComponent<tk2dTextMesh>();
			// The format right-aligns to 12 characters with group separators: 1234567 shows as "
			// 1,234,567", and a score of 0 shows as blank padding because "#" drops a lone zero.
			textMesh.text = string.Format("{0,12:#,#}", leaderboard[0].score);
			textMesh.Commit ();
		}
		if (leaderboard.Length >= 2) { 
			textMesh = GameObject.Find("LeaderboardName2").GetComponent<tk2dTextMesh>();
			textMesh.text = leaderboard[1].userPlayTag;
			SetTextMeshAlpha(textMesh, 255);
			textMesh = GameObject.Find("LeaderboardScore2").GetComponent<tk2dTextMesh>();
			textMesh.text = string.Format("{0,12:#,#}", leaderboard[1].score);
			textMesh.Commit ();
		}
		if (leaderboard.Length >= 3) {
			textMesh = GameObject.Find("LeaderboardName3").GetComponent<tk2dTextMesh>();
			textMesh.text = leaderboard[2].userPlayTag;
			SetTextMeshAlpha(textMesh, 255);
			textMesh = GameObject.Find("LeaderboardScore3").GetComponent<tk2dTextMesh>();
			textMesh.text = string.Format("{0,12:#,#}", leaderboard[2].score);
			textMesh.Commit ();
		}
		
		long allTimeBestScore;
		try
		{
			// Reads the same PlayerPrefs key GameState writes; a value that fails to parse counts
			// as 0.
			allTimeBestScore = System.Convert.ToInt64(PlayerPrefs.GetString(ALL_TIME_BEST_PREF));
		}
		catch
		{
			allTimeBestScore = 0;
		}
		
		// The fourth row shows the local best when fewer than three entries exist or when it beats
		// the third: with entries of 900, 800 and 700, a best of 750 shows it and 650 hides it.
		// The length test comes first, so leaderboard[2] is never read when fewer than three
		// entries exist.
		if (leaderboard.Length < 3 || allTimeBestScore > leaderboard[2].score) {
			textMesh = GameObject.Find("LeaderboardName4").GetComponent<tk2dTextMesh>();
			SetTextMeshAlpha(textMesh, 255);
			textMesh = GameObject.Find("LeaderboardScore4").GetComponent<tk2dTextMesh>();
			SetTextMeshAlpha(textMesh, 255);
			// The score label is looked up again to set its text; the fourth name label keeps the
			// text laid out in the scene.
			textMesh = GameObject.Find("LeaderboardScore4").GetComponent<tk2dTextMesh>();
			textMesh.text = string.Format("{0,12:#,#}", allTimeBestScore);
			textMesh.Commit ();
		} else {
			textMesh = GameObject.Find("LeaderboardName4").GetComponent<tk2dTextMesh>();
			SetTextMeshAlpha(textMesh, 0);
			textMesh = GameObject.Find("LeaderboardScore4").GetComponent<tk2dTextMesh>();
			SetTextMeshAlpha(textMesh, 0);
		}
	}
	
	/// <summary>
	/// Name and score labels keep whatever they last showed; only the unavailable message and the
	/// position labels change.
	/// </summary>
	void OnDatabaseFailed(string error) {
		leaderboard = null;
		
		tk2dTextMesh textMesh;
		textMesh = GameObject.Find("LeaderboardUnavailable").GetComponent<tk2dTextMesh>();
		SetTextMeshAlpha(textMesh, 255);
		textMesh = GameObject.Find("LeaderboardPosition1").GetComponent<tk2dTextMesh>();
		SetTextMeshAlpha(textMesh, 0);
		textMesh = GameObject.Find("LeaderboardPosition2").GetComponent<tk2dTextMesh>();
		SetTextMeshAlpha(textMesh, 0);
		textMesh = GameObject.Find("LeaderboardPosition3").GetComponent<tk2dTextMesh>();
		SetTextMeshAlpha(textMesh, 0);
    }
}
