/*
 * Spawns alien clones whenever the PeriodicAction base calls PerformAction, limited per game
 * level. GameState's GameLevelChange message pauses or resumes it from the level window and gap
 * rule, resets the per-level emission count and counts active levels. Each spawn spends stock,
 * adds life by active levels and picks a random direction template.
 */
using UnityEngine;

public class EmitAlienPeriodically : PeriodicAction {

	public int startLevel; // inclusive
	public int stopLevel;  // exclusive
	public int everyNLevel;
	public AlienState alien;
	
	public int levelStock;
	
	public Vector3[] directionTemplates;
	
	public float extraLifePerActiveLevel;
	
	int _levelEmissionCount;
	int _levelsActive;
	public int levelsActive {
		get {
			return _levelsActive;
		}
	}
	
	protected override void Reset() {
		base.Reset();
		alien = null;
		startLevel = 1;
		stopLevel = -1;
		levelStock = -1;
		everyNLevel = 1;
		extraLifePerActiveLevel = 0.0f;
	}
	
	protected override void Start() {
		base.Start();
		_levelsActive = 0;
	}
	
	protected virtual void GameLevelChange(int level) {
		// A stopLevel not above startLevel, such as the default -1, means the window has no upper
		// bound.
		if (stopLevel > startLevel) {
			if (level >= startLevel && level < stopLevel) {
				pause = GapLevel(level);
			} else {
				pause = true;
			}
		} else {
			if (level >= startLevel) {
				pause = GapLevel(level);
			} else {
				pause = true;
			}
		}
		
		_levelEmissionCount = 0;
		
		if (!pause) {
			_levelsActive++;
		}
	}
	
	protected virtual bool GapLevel(int level) {
		
		if (everyNLevel <= 1) {
			return false;
		}
		
		int reducedLevel = level;
		
		if (startLevel > 0) { 
			reducedLevel -= startLevel - 1;
		}
		
		// Levels are counted from startLevel so the first active level emits: with startLevel 3
		// and everyNLevel 2, level 3 reduces to 1 and emits, level 4 reduces to 2 and is skipped,
		// and level 5 emits.
		return !((reducedLevel - 1) % everyNLevel == 0);
	}
	
	public int stockCount {
		get {
			// A negative levelStock never reaches 0, since the result is clamped at -1, so
			// emission is unlimited; levelStock 3 stops after three spawns in a level.
			int stock = levelStock - _levelEmissionCount;
			if (stock < -1) {
				stock = -1;
			}
			return stock;
		}
	}
	
	protected override void PerformAction() {
		if (alien == null) {
			return;
		}
		
		if (stockCount == 0) {
			return;
		}
		
		AlienState clone = (AlienState)Instantiate(alien, transform.position, Quaternion.identity);
		
		// With extraLifePerActiveLevel 0.5 and 4 active levels, floor(2 - 1) gives 1 extra life.
		int extraLife = (int) Mathf.Floor((extraLifePerActiveLevel * _levelsActive) - 1);
		if (extraLife > 0) {
			clone.ResetLife(clone.life + extraLife);
			Debug.Log("Reset alien life to " + clone.life + " of " + clone.startingLife);
		}
		
		LinearMotor motor = clone.GetComponent<LinearMotor>();
		
		if (directionTemplates.Length > 0) {
			motor.direction = directionTemplates[Random.Range(0, directionTemplates.Length)];
		}
		
		_levelEmissionCount++;
	}
}
