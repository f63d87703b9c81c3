/*
 * Each test starts a session with Session.Begin, directly or through Play.ToCover, then feeds
 * input lines through Play.Lines. It then checks the loaded level, the Cover's objects, and the
 * leaderboard's text and alpha. BoardWith fills the leaderboard with signed-in scores and a local
 * best before the Cover reads them.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Start-up, the Cover's menu and presentation, and the leaderboard.
/// </summary>
public class MenuTests {

	[Fact]
	public void SplashWaitsForTheReceiptsThenMovesToTheCoverKeepingThePersistentObject() {
		// The first step still shows Splash. The next reaches the Cover and keeps the Persistent
		// object and TransitionManager.Instance.
		Session.Begin();
		Play.Lines("1");
		Assert.Equal("Splash", Application.loadedLevelName);
		Play.Lines("1");
		Assert.Equal("Cover", Application.loadedLevelName);
		Assert.NotNull(GameObject.FindGameObjectWithTag("Persistent"));
		Assert.NotNull(TransitionManager.Instance);
	}

	[Fact]
	public void Action1OrThePlayButtonStartsTheGameAndTheConfirmScreenClosesOrQuits() {
		Play.ToCover();
		Play.Lines("Action1");
		Assert.Equal("Main Game", Application.loadedLevelName);

		Play.ToCover();
		// After one step on the Cover, clicking Play loads the Main Game just as Action1 does.
		Play.Lines("1", "Click=Play");
		Assert.Equal("Main Game", Application.loadedLevelName);

		Play.ToCover();
		// Escape opens the confirm screen. Action2 closes it and stays on the Cover, while Escape
		// followed by Action1 quits.
		Play.Lines("Escape", "1");
		Assert.Equal(1, Play.Count("ConfirmExit(Clone)"));
		Play.Lines("Action2", "1");
		Assert.Equal(0, Play.Count("ConfirmExit(Clone)"));
		Assert.Equal("Cover", Application.loadedLevelName);
		Play.Lines("Escape", "1", "Action1");
		Assert.True(Engine.quit);

		// Escape counts even in a frame that runs no physics step.
		Play.ToCover();
		Engine.frameTime = 0.01f;
		Play.Lines("Escape", "1");
		Assert.Equal(1, Play.Count("ConfirmExit(Clone)"));
	}

	[Fact]
	public void CoverRotatesMessagesQueuesTheSpriteClipsAndShowsTheOuyaObjects() {
		Play.ToCover();
		Assert.Equal("Hold fire and the multiplier falls", Play.Text("Messages"));
		Assert.NotNull(Play.Find("OuyaOnly"));
		Assert.Null(Play.Find("GameStickOnly"));
		Assert.Equal(1, Play.Count("OuyaButtons(Clone)"));
		Assert.Equal(0, Play.Count("KeyboardKeys(Clone)"));

		// After 25 steps the logo's alpha is mid-fade and its scale is unchanged. After 150 more,
		// the message has moved on, the alpha is back at 1, and the scale is 1.5.
		Play.Lines("25");
		tk2dBaseSprite logo = Play.Get<tk2dBaseSprite>("Logo");
		Assert.InRange(logo.color.a, 0.4f, 0.6f);
		Assert.Equal(1.0f, logo.scale.x);

		Play.Lines("150");
		Assert.Equal("Aliens take more hits each level", Play.Text("Messages"));
		Assert.Equal(1.0f, logo.color.a);
		Assert.Equal(1.5f, logo.scale.x);
	}

	/// <summary>
	/// Each score is saved under its player by signing that player in first. The local best goes
	/// into PlayerPrefs as a string, and three steps later the Cover shows the board.
	/// </summary>
	static void BoardWith(long localBest, params (string tag, int score)[] scores) {
		Session.Begin();
		foreach ((string tag, int score) in scores) {
			PlayJamUnity.PlayJamServices.signedInPlayer = tag;
			PlayJamUnity.PlayJamServices.LeaderBoard_SaveScore(score, 0);
		}
		PlayerPrefs.SetString("all time best score", localBest.ToString());
		Play.Lines("3");
	}

	[Fact]
	public void LeaderboardShowsTheTopThreeBestFirstAndTheLocalBestThatBeatsThird() {
		// Of 500, 300, 200 and 100, the top three are Bob, Ann and Dee. The local 250 beats the
		// third's 200, so row 4 shows it, padded to twelve characters.
		BoardWith(250, ("Ann", 300), ("Bob", 500), ("Cy", 100), ("Dee", 200));
		Assert.Equal(new[] { "Bob", "Ann", "Dee" }, new[] { Play.Text("LeaderboardName1"), Play.Text("LeaderboardName2"), Play.Text("LeaderboardName3") });
		Assert.Equal("         500", Play.Text("LeaderboardScore1"));
		Assert.True(Play.Alpha("LeaderboardName4") > 0.0f);
		Assert.Equal("         250", Play.Text("LeaderboardScore4"));
		Assert.Equal(0.0f, Play.Alpha("LeaderboardUnavailable"));
	}

	[Fact]
	public void LeaderboardHidesALocalBestNotAboveThirdShowsItWithFewerThanThreeAndFailsOffline() {
		// A local best of 200 ties the third and is hidden. With a single entry, a local 50 is
		// shown. Offline, the unavailable text appears and the positions are hidden.
		BoardWith(200, ("Ann", 300), ("Bob", 500), ("Dee", 200));
		Assert.Equal(0.0f, Play.Alpha("LeaderboardScore4"));

		BoardWith(50, ("Ann", 300));
		Assert.Equal("Ann", Play.Text("LeaderboardName1"));
		Assert.Equal("          50", Play.Text("LeaderboardScore4"));
		Assert.True(Play.Alpha("LeaderboardScore4") > 0.0f);

		Session.Begin();
		Play.Lines("Offline", "3");
		Assert.True(Play.Alpha("LeaderboardUnavailable") > 0.0f);
		Assert.Equal(0.0f, Play.Alpha("LeaderboardPosition1"));
	}
}
