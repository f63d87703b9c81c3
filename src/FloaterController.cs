/*
 * Shows a floating text that fades to transparent, drifts up to 1.5 units up or down and grows to
 * three times its scale, all over duration seconds, then destroys itself. Three HOTween tweens run
 * together; the two on the text mesh call Commit on each update so their changes reach the mesh.
 * The object is destroyed only once both completion flags are set.
 */
using UnityEngine;

using Holoville.HOTween;

public class FloaterController : MonoBehaviour {

	public string text;
	public float duration;

	tk2dTextMesh _textMesh;

	bool _fadeComplete;
	bool _moveComplete;

	void Reset () {
		text = "Floater";
		duration = 10.0f;
	}
	
	void Start () {
		_fadeComplete = false;
		_moveComplete = false;
		
		_textMesh = GetComponent<tk2dTextMesh>();
		_textMesh.text = text;

		Color color = _textMesh.color;
		color.a = 0.0f;

		TweenParms tp = new TweenParms();
		tp.Prop("color", color);
		tp.OnUpdate(CommitTextChanges);
		tp.OnComplete(FadeComplete);

		HOTween.To(_textMesh, duration, tp);

		Vector3 moveTo = transform.position;

		moveTo.y += Random.Range(-1.5f, 1.5f);

		tp = new TweenParms();
		tp.Prop("position", moveTo);
		tp.OnComplete(MoveComplete);

		HOTween.To(transform, duration, tp);
		
		Vector3 scale = _textMesh.scale;
		scale.x *= 3.0f;
		scale.y *= 3.0f;

		tp = new TweenParms();
		tp.Prop("scale", scale);
		tp.OnUpdate(CommitTextChanges);
		// The scale tween reuses FadeComplete, which just sets the same flag, so destruction still
		// waits on the move.
		tp.OnComplete(FadeComplete);

		HOTween.To(_textMesh, duration, tp);
	}

	void CommitTextChanges() {
		_textMesh.Commit();
	}

	void FadeComplete() {
		_fadeComplete = true;

		TryComplete();
	}

	void MoveComplete() {
		_moveComplete = true;

		TryComplete();
	}

	void TryComplete() {
		if (_moveComplete && _fadeComplete) {
			Destroy(gameObject);
		}
	}
}
