/*
 * Each test enters the Main Game through Play.ToMainGame, feeds timed input lines through
 * Play.Lines, and then checks the scene objects, components and GameState.Instance that the game
 * scripts change. The game's state lives in GameState.Instance and in the scene, so every test
 * rebuilds the game first, and Play.cs turns off parallel test runs. Play.Shield lets long runs
 * outlast the aliens. Play.Alien places still aliens where a collision or a kill is wanted.
 */
using InControl;
using UnityEngine;
using Xunit;

/// <summary>
/// The Main Game's jobs: turrets, shooting, waves, the multiplier, game over, pause and the lock.
/// </summary>
public class GameTests {

	[Fact]
	public void StickMovesTheTurretsWithinLimitsAndFireFreezesThemAndShowsTheFlash() {
		Play.ToMainGame();
		GameObject top = Play.Find("TopTurret");
		GameObject left = Play.Find("LeftTurret");
		// Full right and down stick move the top turret along x and the left turret along y. Five
		// steps reach 0.3 units, and the top turret keeps its y of 5.
		Play.Lines("5 LeftStickX=1 LeftStickY=-1");
		Assert.Equal(0.3f, top.transform.position.x, 3);
		Assert.Equal(-0.3f, left.transform.position.y, 3);
		Assert.Equal(5.0f, top.transform.position.y);

		// A hundred more steps would pass the limit, so both turrets stop at 5.5 in size. The
		// laser's first point sits at the top turret's position, with z at -0.1.
		Play.Lines("100 LeftStickX=1 LeftStickY=-1", "10");
		Assert.Equal(5.5f, top.transform.position.x);
		Assert.Equal(-5.5f, left.transform.position.y);
		Assert.Equal(new Vector3(5.5f, 5.0f, -0.1f), Play.Get<LineRenderer>("Laser").positions[0]);
		Play.Lines("100");
		// With the stick still right and down, the aim points toward positive x and negative y.
		Assert.True(Play.Find("Aim").transform.forward.x > 0.0f && Play.Find("Aim").transform.forward.y < 0.0f);

		// Holding Action3 disables KeyboardMovement, so the stick no longer moves the turret, and
		// the renderer stays on. Twenty steps later the turret is still at 5.5 with its renderer
		// off. Once fire is released, the stick moves it back below 5.5.
		Play.Lines("Action3 LeftStickX=-1");
		Assert.False(top.GetComponent<KeyboardMovement>().enabled);
		Assert.True(top.GetComponent<Renderer>().enabled);
		Play.Lines("20 LeftStickX=-1");
		Assert.Equal(5.5f, top.transform.position.x);
		Assert.False(top.GetComponent<Renderer>().enabled);
		Play.Lines("10 LeftStickX=-1");
		Assert.True(top.transform.position.x < 5.5f);
	}

	[Fact]
	public void HeldFireSpawnsBulletsThatTakeLivesAndADeadAlienScoresTimesTheMultiplier() {
		Play.ToMainGame();
		// The alien is at (0, 2) with its motion cleared, and it has two lives, so the first hit
		// only takes one.
		AlienState alien = Play.Alien(0.0f, 2.0f);
		alien.ResetLife(2);
		GameState.Instance.scoreMultiplier = 3;
		// Twenty steps of fire land one hit: life drops from 2 to 1, nothing is scored yet, and at
		// least two bullets exist.
		Play.Lines("20 Action3");
		Assert.Equal(1, alien.life);
		Assert.Equal(0, GameState.Instance.score);
		Assert.True(Play.Count("Bullet(Clone)") >= 2);

		// The second hit destroys it, and Unity's overloaded equality makes the destroyed object
		// compare equal to null. The score and the floater both read 200.
		Play.Lines("10 Action3");
		Assert.True(alien == null);
		Assert.Equal(200, GameState.Instance.score);
		Assert.Equal("200", Play.Text("Floater(Clone)"));
		Assert.Equal(1, Play.Count("Explosion(Clone)"));
		// Sixty quiet steps are enough for the floater and the explosion to remove themselves.
		Play.Lines("60");
		Assert.Equal(0, Play.Count("Floater(Clone)"));
		Assert.Equal(0, Play.Count("Explosion(Clone)"));
	}

	[Fact]
	public void LevelsAdvanceAndAnEmitterWorksOnlyOnItsLevelsUpToItsStock() {
		Play.ToMainGame();
		Play.Shield();
		EmitAlienPeriodically stocked = Play.Get<EmitAlienPeriodically>("StockedEmitter");
		// After 740 steps the stocked emitter has no active levels and still holds its full stock
		// of 3.
		Play.Lines("740");
		Assert.Equal(0, stocked.levelsActive);
		Assert.Equal(3, stocked.stockCount);

		// By 500 steps later it counts one active level and has spent its stock.
		Play.Lines("500");
		Assert.Equal(1, stocked.levelsActive);
		Assert.Equal(0, stocked.stockCount);

		// After another level change the count stays at 1 while the stock is back to 3. So the
		// stock is refilled even on a level the emitter does not work on.
		Play.Lines("750");
		Assert.Equal(1, stocked.levelsActive);
		Assert.Equal(3, stocked.stockCount);
	}

	[Fact]
	public void PatternBurstsOnceAndTheMineShattersIntoEightBulletsThatSparkOnDespawn() {
		Play.ToMainGame();
		Play.Shield();
		// The pattern is present after 199 steps and gone one step later. At that moment exactly
		// three aliens appear at (0, -5), so it bursts once.
		Play.Lines("199");
		Assert.NotNull(Play.Find("Pattern"));
		Play.Lines("1");
		Assert.Null(Play.Find("Pattern"));
		Assert.Equal(3, Engine.sceneObjects.FindAll(o => o.name == "Alien(Clone)" && o.transform.position == new Vector3(0.0f, -5.0f, 0.0f)).Count);

		// 210 steps later the mine is gone and exactly eight bullets exist. 110 steps after that,
		// three remain and the despawned ones have left sparks.
		Play.Lines("210");
		Assert.Null(Play.Find("Mine"));
		Assert.Equal(8, Play.Count("Bullet(Clone)"));
		Play.Lines("110");
		Assert.Equal(3, Play.Count("Bullet(Clone)"));
		Assert.NotEqual(0, Play.Count("Spark(Clone)"));
	}

	[Fact]
	public void MultiplierRisesWhileNoTurretFiresAndFallsWhileOneDoesAndTheHudShowsIt() {
		Play.ToMainGame();
		// With no turret firing, 125 steps fill the progress bar to half, so one rise takes about
		// 250 steps. After 127 more steps the text reads x 2 with its scale above 1.
		Play.Lines("125");
		Assert.Equal(0.5f, Play.Find("MultiplierProgress").transform.localScale.x, 2);
		Play.Lines("127");
		Assert.Equal("x 2", Play.Text("Multiplier"));
		Assert.True(Play.Get<tk2dTextMesh>("Multiplier").scale.x > 1.0f);

		// Ten steps of fire drop it back to x 1, and by the next step its scale is under 1.
		Play.Lines("10 Action3");
		Assert.Equal("x 1", Play.Text("Multiplier"));
		Play.Lines("1");
		Assert.True(Play.Get<tk2dTextMesh>("Multiplier").scale.x < 1.0f);

		// AddToScore reaches the HUD on the next step with a thousands separator, and the best
		// follows a score above it.
		GameState.Instance.AddToScore(1234);
		Play.Lines("1");
		Assert.Equal("1,234", Play.Text("Score"));
		Assert.Equal("1,234", Play.Text("Best"));
	}

	[Fact]
	public void MultiplierStaysWithinItsBounds() {
		Play.ToMainGame();
		// A hundred steps of fire leave the multiplier at 1 and its progress at 0.
		Play.Lines("100 Action3");
		Assert.Equal(1, GameState.Instance.scoreMultiplier);
		Assert.Equal(0.0f, Play.Get<ScoreMultiplierController>("GameController").progressToNextMultipler);

		// From x 1, four rises at about 250 steps each reach x 5 within roughly 1000 steps. The
		// remaining steps leave it at 5 with progress held at 1.
		Play.ToMainGame();
		Play.Lines("1300");
		Assert.Equal(5, GameState.Instance.scoreMultiplier);
		Assert.Equal(1.0f, Play.Get<ScoreMultiplierController>("GameController").progressToNextMultipler);
	}

	[Fact]
	public void AnAlienKillsATurretThenTheLastDeathEndsTheGameSavesTheBestAndAction1ReturnsAfterTheDebounce() {
		Play.ToMainGame();
		GameObject top = Play.Find("TopTurret");
		// The top turret starts at (0, 5), so this alien collides on the first step. That step
		// brings a floater and a death flourish, halves the turret's scale, sets the left turret's
		// fireRate to 2.5, and the game goes on.
		Play.Alien(0.0f, 5.0f);
		Play.Lines("1");
		Assert.Equal(1, Play.Count("Floater(Clone)"));
		Assert.Equal(1, Play.Count("DeathFlourish(Clone)"));
		Assert.Equal(0.5f, top.transform.localScale.x);
		Assert.Equal(2.5f, Play.Get<BulletEmitter>("LeftTurret").fireRate);
		Assert.Equal(0, Play.Count("GameOver(Clone)"));

		// The alien at (-5, 0) takes the remaining turret. The game ends, every Turret-tagged
		// object is gone, and the 700 points are saved to PlayerPrefs as a string.
		GameState.Instance.AddToScore(700);
		Play.Alien(-5.0f, 0.0f);
		Play.Lines("1");
		Assert.Equal(1, Play.Count("GameOver(Clone)"));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Turret"));
		Assert.Equal("700", PlayerPrefs.GetString("all time best score"));
		Play.Lines("10");
		// Ten steps after game over, the GameController's audio volume is below 1.
		Assert.True(Play.Get<AudioSource>("GameController").volume < 1.0f);

		// Action1 right after game over is ignored. After 30 more steps it loads the Cover, whose
		// leaderboard lists 700 under Player, padded to twelve characters.
		Play.Lines("Action1");
		Assert.Equal("Main Game", Application.loadedLevelName);
		Play.Lines("30", "Action1");
		Assert.Equal("Cover", Application.loadedLevelName);
		Play.Lines("1");
		Assert.Equal("Player", Play.Text("LeaderboardName1"));
		Assert.Equal("         700", Play.Text("LeaderboardScore1"));
	}

	[Fact]
	public void PStartAndTheMenuButtonPauseAction1ResumesAndAction2GoesToTheCover() {
		Play.ToMainGame();
		GameObject top = Play.Find("TopTurret");
		// P takes effect by the next step: the game pauses, the speed scaler is 0, and one pause
		// screen appears. While paused, the stick leaves the turret at x 0 and the volume is
		// lowered.
		Play.Lines("P", "1");
		Assert.True(GameState.Instance.paused);
		Assert.Equal(0.0f, GameState.Instance.gameSpeedScaler);
		Assert.Equal(1, Play.Count("PauseScreen(Clone)"));
		Play.Lines("10 LeftStickX=1");
		Assert.Equal(0.0f, top.transform.position.x);
		Assert.True(Play.Get<AudioSource>("GameController").volume < 1.0f);

		// Action1 resumes and removes the pause screen. Start pauses again, and Action2 then loads
		// the Cover.
		Play.Lines("Action1");
		Assert.False(GameState.Instance.paused);
		Assert.Equal(0, Play.Count("PauseScreen(Clone)"));

		Play.Lines("Start", "Action2");
		Assert.Equal("Cover", Application.loadedLevelName);

		// The menu button must not reach the GameState of the game left behind.
		Play.Lines("Action1", "1", "Menu");
		// Action1 starts a fresh game, and Menu pauses that game with exactly one pause screen.
		Assert.True(GameState.Instance.paused);
		Assert.Equal(1, Play.Count("PauseScreen(Clone)"));

		// P counts once in a frame that runs two physics steps.
		Play.ToMainGame();
		// If P were read on each step, the two toggles would cancel and leave the game running.
		Engine.frameTime = 0.04f;
		Play.Lines("P", "1");
		Assert.True(GameState.Instance.paused);
	}

	[Fact]
	public void TheLockedGameFadesToAStopTheStoreAnswersUnpaidAndAPurchaseUnlocksAndPauses() {
		Play.ToMainGame();
		Play.Shield();
		// With the turrets shielded, 3000 steps pass with no buy button. Within 100 more steps it
		// appears, the speed scaler has faded to 0, and the lock's alpha is 0.8.
		Play.Lines("3000");
		Assert.Equal(0, Play.Count("BuyButton(Clone)"));
		Play.Lines("100");
		Assert.Equal(1, Play.Count("BuyButton(Clone)"));
		Assert.Equal(0.0f, GameState.Instance.gameSpeedScaler);
		Assert.Equal(0.8f, Play.Get<MeshRenderer>("Lock").material.color.a, 3);

		// An unpaid purchase leaves the lock in place.
		Play.Lines("Action4", "1");
		Assert.NotNull(Play.Find("Lock"));

		// With the next purchase paid, Action4 removes the lock and the buy button and leaves the
		// game paused until Action1 restores the speed scaler to 1.
		OuyaSDK.PayNextPurchase();
		Play.Lines("Action4", "1");
		Assert.Null(Play.Find("Lock"));
		Assert.Equal(0, Play.Count("BuyButton(Clone)"));
		Assert.True(GameState.Instance.paused);
		Play.Lines("Action1");
		Assert.Equal(1.0f, GameState.Instance.gameSpeedScaler);

		// After an unlock, leaving for the Cover shows no buy prompt there.
		Play.Lines("Start", "Action2", "1");
		Assert.Null(Play.Find("BuyPrompt"));
	}

	[Fact]
	public void Action2LeavesTheLockedGameAndTheCoverPromptSellsTheGameToo() {
		Play.ToMainGame();
		Play.Shield();
		// Action2 leaves the locked game. On the Cover, a paid Action4 removes the prompt, and the
		// next game started by Action1 has no lock.
		Play.Lines("3100", "Action2");
		Assert.Equal("Cover", Application.loadedLevelName);

		OuyaSDK.PayNextPurchase();
		Play.Lines("1", "Action4", "1");
		Assert.Null(Play.Find("BuyPrompt"));
		Play.Lines("Action1", "1");
		Assert.Null(Play.Find("Lock"));
	}
}
