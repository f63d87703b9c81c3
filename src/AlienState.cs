using UnityEngine;

/// <summary>
/// How many hits an alien has left.
/// </summary>
public class AlienState : MonoBehaviour {

	public int life;
	public int startingLife;
	
	void Reset() {
		ResetLife(1);
	}
	
	public void ResetLife(int newLife) {
		life = newLife;
		startingLife = newLife;
	}
}
