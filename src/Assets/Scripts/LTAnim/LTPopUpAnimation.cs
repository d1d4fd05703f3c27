/*
 * Scales and moves the transform between a start and an end scale and position: the intro goes
 * start→end, the outro end→start. onAnimaStart fixes the origin, the destination and the direction
 * vectors. onUpdate then advances the scale with an accelerating speed and places the position at
 * the same fraction of its own path.
 */
using UnityEngine;

public class LTPopUpAnimation : LTAnimation {
	public Vector3 startScale = Vector3.zero;
	public Vector3 endScale = Vector3.one;
	public Vector3 startPos = new Vector3(0, -350, 0);
	public Vector3 endPos = Vector3.zero;
	public Transform mTarget;
	public bool useTarget = false;
	public float speed = 2.0f;

	public float accelerata = 10.0f;
    public bool  outroSpeedAtEnd = true;
	protected float mCurSpeed;
	protected Vector3 mCurScale;
	protected Vector3 mCurPos;
	protected Vector3 oriScale;
	protected Vector3 destScale;
	protected Vector3 oriPos;
	protected Vector3 destPos;
	protected Vector3 scaleDirect;
	protected Vector3 posDirect;
	protected float distance; 

	protected Vector3 tmpScale;
	protected float posDistance;
	protected override void onAnimaStart ()
	{
		base.onAnimaStart ();
		if (mStatus == LTAnimation.AnimaStatus.INTRO) {
			mCurSpeed = speed;
			oriScale = startScale;
			destScale = endScale;
			// With a target, the transform is first moved onto mTarget's world position, and that
			// point in local space becomes the origin.
			if (this.useTarget && mTarget != null) {
				mTrans.position = mTarget.position;
				oriPos = mTrans.localPosition;
			} else {
				oriPos = startPos;
			}
			destPos = endPos;
		} else {
			// With outroSpeedAtEnd, the outro keeps the speed reached at the end of the intro.
			if (!outroSpeedAtEnd) {
                mCurSpeed = speed;
            }
			oriScale = endScale;
			destScale = startScale;
			oriPos = endPos;
			if (this.useTarget && mTarget != null) {
				mTrans.position = mTarget.position;
				destPos = mTrans.localPosition;
			} else {
				destPos = startPos;
			}
		}
		distance = Vector3.Distance (oriScale, destScale);
		scaleDirect = (destScale - oriScale).normalized;
		posDirect = (destPos - oriPos).normalized;
		posDistance = Vector3.Distance (oriPos, destPos);
		mTrans.localPosition = oriPos;
		mTrans.localScale = oriScale;
	}

	protected override void onUpdate (float deltaTime)
	{
		mCurSpeed += accelerata * deltaTime;
		mCurScale = mTrans.localScale;

		// Progress is measured from the current localScale, so changes to the scale made elsewhere
		// shift it.
		tmpScale = mCurScale + scaleDirect * mCurSpeed * deltaTime;
		scaleMoved = Vector3.Distance (tmpScale, oriScale);
		// If startScale equals endScale, distance is 0 and the first step finishes the animation.
		if (scaleMoved >= distance) {
			mCurScale = destScale;
			mCurPos = destPos;
			mTrans.localScale = destScale;
			mTrans.localPosition = destPos;
			this.stop ();
		} else {
			mCurScale = tmpScale;
			// E.g. a scale of 0→1 on every axis gives a distance of about 1.732; once scaleMoved
			// is 0.866, the position is halfway from oriPos to destPos.
			mCurPos = oriPos + posDirect * (scaleMoved / distance) * posDistance;
			mTrans.localScale = mCurScale;
			mTrans.localPosition = mCurPos;
		}
	}

	public override LTAnimation.AnimaType getAnimaType ()
	{
		return AnimaType.SCALE;
	}
	float scaleMoved;
}
