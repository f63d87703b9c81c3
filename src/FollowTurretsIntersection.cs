/*
 * Aims this object at a point taken from two turrets' positions, eased toward and clamped in
 * length; missing turrets send it toward the origin.
 */
using UnityEngine;

public class FollowTurretsIntersection : MonoBehaviour {

	public float scaler;
	public float limit;
	public float speed;
	public GameObject top, left;
	
	private Vector3 _target, _current;
	
	// Update is called once per frame
	void Update () {
		
		if (top == null || left == null) {
			_target.Set(0,0,0);
			
		} else {
			_target.x = top.transform.position.x;
	        _target.y = left.transform.position.y;
	        _target.z = 0;
			
			if (_target.magnitude > limit) {
				// Scales the vector back onto the limit: a target of (6, 8) with limit 5 becomes
				// (3, 4).
				_target *= limit / _target.magnitude;
			}
		}
		
		_current = Vector3.MoveTowards(_current, _target, speed * Time.deltaTime);
		
        transform.LookAt(_current * scaler);
	}
}
