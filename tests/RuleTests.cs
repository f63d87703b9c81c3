/*
 * Emitters are built on a bare Alien prefab and driven with GameLevelChange messages and
 * Engine.Frame. The tests check which levels count as active and how stock and extra life are
 * spent. Through the Main Game, they also check how the all-time best is loaded and saved.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: emitter levels, stock and extra life, and the all-time best.
/// </summary>
public class RuleTests {

	/// <summary>
	/// A period of 0.1 lets fifty frames spend a stock of two.
	/// </summary>
	static EmitAlienPeriodically Emitter(int startLevel, int stopLevel, int everyNLevel) {
		GameObject prefab = Engine.Prefab("Alien");
		prefab.AddComponent<AlienState>();
		prefab.AddComponent<LinearMotor>();
		EmitAlienPeriodically emitter = new GameObject("Emitter").AddComponent<EmitAlienPeriodically>();
		emitter.alien = prefab.GetComponent<AlienState>();
		emitter.period = 0.1f;
		emitter.startLevel = startLevel;
		emitter.stopLevel = stopLevel;
		emitter.everyNLevel = everyNLevel;
		return emitter;
	}

	/// <summary>
	/// Sends levels 1 to the given count in order and records levelsActive after each, so counts[i]
	/// is the running total at level i+1.
	/// </summary>
	static int[] ActiveCounts(EmitAlienPeriodically emitter, int levels) {
		int[] counts = new int[levels];
		for (int level = 1; level <= levels; level++) {
			emitter.SendMessage("GameLevelChange", level);
			counts[level - 1] = emitter.levelsActive;
		}
		return counts;
	}

	[Fact]
	public void AnEmitterIsActiveFromItsStartLevelBeforeItsStopLevelSkippingGapLevels() {
		Engine.Reset();
		EmitAlienPeriodically ranged = Emitter(3, 8, 2);
		EmitAlienPeriodically open = Emitter(2, -1, 3);
		Engine.Frame();
		// With start 3, stop 8 and every 2, the count rises at levels 3, 5 and 7, so 8 and 9 add
		// nothing. With start 2, no stop (-1) and every 3, it rises at 2, 5 and 8.
		Assert.Equal(new[] { 0, 0, 1, 1, 2, 2, 3, 3, 3 }, ActiveCounts(ranged, 9));
		Assert.Equal(new[] { 0, 1, 1, 1, 2, 2, 2, 3, 3 }, ActiveCounts(open, 9));
	}

	static List<AlienState> Aliens() {
		List<AlienState> aliens = new List<AlienState>();
		foreach (GameObject alien in Engine.sceneObjects) {
			if (alien.name == "Alien(Clone)") {
				aliens.Add(alien.GetComponent<AlienState>());
			}
		}
		return aliens;
	}

	[Fact]
	public void StockRestartsEachLevelAndExtraLifeGrowsWithActiveLevels() {
		Engine.Reset();
		EmitAlienPeriodically emitter = Emitter(1, -1, 1);
		emitter.levelStock = 2;
		emitter.extraLifePerActiveLevel = 1.5f;
		Engine.Frame();
		emitter.SendMessage("GameLevelChange", 1);
		for (int frame = 0; frame < 50; frame++) {
			Engine.Frame();
		}
		// On level 1, a stock of 2 gives two aliens with 1 life each.
		Assert.Equal(new[] { 1, 1 }, Aliens().ConvertAll(a => a.life));

		emitter.SendMessage("GameLevelChange", 2);
		for (int frame = 0; frame < 50; frame++) {
			Engine.Frame();
		}
		// Level 2 refills the stock, and the new pair has 3 lives as active levels go from one to
		// two.
		Assert.Equal(new[] { 1, 1, 3, 3 }, Aliens().ConvertAll(a => a.life));
	}

	[Fact]
	public void TheAllTimeBestLoadsFromThePreferencesFollowsTheScoreAndIsSavedOnEachLevel() {
		Play.ToCover();
		// A value that does not parse leaves the best at 0.
		PlayerPrefs.SetString("all time best score", "not a number");
		Play.Lines("Action1", "1");
		Assert.Equal(0, GameState.Instance.allTimeBestScore);

		Play.ToCover();
		PlayerPrefs.SetString("all time best score", "5000");
		Play.Lines("Action1", "1");
		Play.Shield();
		Play.Lines("1");
		Assert.Equal("5,000", Play.Text("Best"));
		GameState.Instance.AddToScore(6000);
		Play.Lines("1");
		Assert.Equal("6,000", Play.Text("Best"));
		// The HUD best follows the 6000 score at once, but PlayerPrefs keeps 5000 until a level
		// change. The 750 steps after it cross one and save at least 6000.
		Assert.Equal("5000", PlayerPrefs.GetString("all time best score"));
		Play.Lines("750");
		Assert.True(long.Parse(PlayerPrefs.GetString("all time best score")) >= 6000);
	}
}
