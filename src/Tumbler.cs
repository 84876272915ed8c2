/*
 * A reel that scrolls a RectTransform vertically. While spinning, Update eases speed toward
 * spinSpeed and adds it to pos. Every frame pos wraps into the range 0 to separation * count.
 * StopSpin clears the flag and tweens pos to the middle of the chosen slot.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class Tumbler: MonoBehaviour {

	[SerializeField]
	RectTransform scroll;

	[SerializeField]
	float separation;

	[SerializeField]
	int count;

	float pos;
	float speed;
	
	[SerializeField]
	float spinSpeed;

	public bool isSpinning { get; private set; }

	void Start() {
	
	}

	void Update() {
		if (isSpinning) {
			Spin();
		}

		pos = Mathf.Repeat( pos, separation * count );
		scroll.transform.localPosition = Vector3.up * pos;
	}

	void Spin() {
		speed = Mathf.Lerp( speed, spinSpeed, Time.deltaTime );
		// Damping applied after the lerp keeps the step below spinSpeed; the step is added per
		// frame, not scaled by time.
		speed *= 0.98f;
		pos += speed;
	}

	public void ToggleSpinning() {
		isSpinning = !isSpinning;
	}

	public void StopSpin(int stopOn, float duration) {
		if (!isSpinning) {
			return;
		}

		isSpinning = false;

		// With stopOn 2, count 10 and separation 100, the target is 1250, which Update's wrap
		// turns into 250, the middle of slot 2.
		DOTween.To( () => pos, x => pos = x, (stopOn + count + 0.5f) * separation * Mathf.Sign(spinSpeed), duration ).SetEase( Ease.OutBack );
	}
}
