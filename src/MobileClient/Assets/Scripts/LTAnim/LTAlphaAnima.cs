/*
 * Fades the alpha of a UIWidget on the target between startAlpha and endAlpha with an accelerating
 * speed; the intro runs start→end and the outro end→start. Reaching either bound stops the
 * animation. With revert, the speed flips instead and the alpha keeps bouncing between the bounds.
 */
using UnityEngine;

public class LTAlphaAnima : LTAnimation {
	public bool revert = false;


	public float startAlpha;
	public float endAlpha;
	public float startSpeed;
	public float accelerate;
	protected float mCurAlpha;
	protected float speed;
	protected float destAlpha;
	protected float oriAlpha;
	protected float maxAlpha;
	protected float minAlpha;
	private UIWidget widget;
	protected float mDeltaTime;

	protected override void onAnimaStart ()
	{
		base.onAnimaStart ();
		if (mStatus == LTAnimation.AnimaStatus.INTRO) {
			oriAlpha = startAlpha;
			destAlpha = endAlpha;
			// startSpeed's sign has to point from startAlpha toward endAlpha. The outro negates
			// whatever speed the intro ended with.
			speed = startSpeed;
		} else if (mStatus == LTAnimation.AnimaStatus.OUTRO) {
			oriAlpha = endAlpha;
			destAlpha = startAlpha;
			speed *= -1;
		}
		maxAlpha = Mathf.Max (oriAlpha, destAlpha);
		minAlpha = Mathf.Min (oriAlpha, destAlpha);
		setAlpha (oriAlpha);
	}

	public override void reset ()
	{
		base.reset ();
		setAlpha (startAlpha);
	}

	/// <summary>
	/// Looks the widget up once and caches it; without a widget, the call does nothing.
	/// </summary>
	protected void setAlpha (float alpha) {
		if (widget == null) {
			widget = target.GetComponent<UIWidget> ();
		}
		if (widget != null) {
			widget.alpha = alpha;
		}
	}

	protected override void onUpdate (float deltaTime)
	{
		mDeltaTime = Time.deltaTime;
		speed += accelerate * mDeltaTime;
		mCurAlpha = widget.alpha;
		mCurAlpha += mDeltaTime * speed;
		// E.g. 0→1 at speed 2 with no acceleration and a 0.02 s step adds 0.04 per step, so 1 is
		// reached after 25 steps and clamped.
		if (mCurAlpha >= maxAlpha || mCurAlpha <= minAlpha) {
			if (mCurAlpha > maxAlpha) {
				mCurAlpha = maxAlpha;
			} else if (mCurAlpha < minAlpha) {
				mCurAlpha = minAlpha;
			}
			setAlpha (mCurAlpha);
			if (revert) {
				if (mStatus == LTAnimation.AnimaStatus.SHOW || mStatus == LTAnimation.AnimaStatus.INTRO) {
					speed *= -1;
				} else if (mStatus == LTAnimation.AnimaStatus.HIDE || mStatus == LTAnimation.AnimaStatus.OUTRO) {
					speed *= -1;
				}
			} else {
				this.stop ();
			}
		} else {
			setAlpha (mCurAlpha);
		}
	}

	public override LTAnimation.AnimaType getAnimaType ()
	{
		return AnimaType.ALPHA;
	}
}
