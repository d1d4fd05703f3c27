/*
 * Adds scaling to the LTSlideAnima2 slide, driven by slide progress. Without revertProgress the
 * scale goes from oriScale to destScale over the slide; with it the scale reaches destScale at
 * that progress and returns to oriScale by the end. onAnimationEnd sets the matching final scale.
 */
using UnityEngine;

public class LTSlideScaleAnima : LTSlideAnima2
{
	public Vector3  startScale = Vector3.one;
	public Vector3  endScale = Vector3.one;
	
	public float revertProgress = 0;

	protected Vector3 mCurScale;

	protected Vector3 oriScale;
	protected Vector3 destScale;
	

	protected override void onAnimaStart()
	{
		base.onAnimaStart();
		
		if( mStatus ==  AnimaStatus.INTRO){
			oriScale = startScale;
			destScale = endScale;
		}else if (mStatus == AnimaStatus.OUTRO){
			oriScale = endScale;
			destScale = startScale;
		}

		mTrans.localScale = oriScale;
	}
	
	protected override void onAnimationEnd ()
	{
		if (revertProgress > 0) {
			mTrans.localScale = oriScale;
		} else {
			mTrans.localScale = destScale;
		}

		base.onAnimationEnd ();
	}

	private float rate = 0;
	protected override void onUpdate(float deltaTime)
	{
		// This is a ratio of squared lengths, so halfway along reads 0.25; it is taken before the
		// base moves, so it trails by a frame.
		rate = (mCurPos - oriPos).sqrMagnitude / distance;

		if (revertProgress > 0) {
			if (rate >= revertProgress) {
				// With revertProgress 0.5 and rate 0.75 the factor is 1-0.25/0.5 = 0.5, halfway
				// back toward oriScale.
				mTrans.localScale = Vector3.Lerp( destScale, oriScale, 1 - (1 - rate)/revertProgress);
			} else {
				mTrans.localScale = Vector3.Lerp( oriScale, destScale, rate/revertProgress);
			}

		} else {
			mTrans.localScale = Vector3.Lerp( oriScale, destScale, rate);
		}

		base.onUpdate (deltaTime);
	}

	public override AnimaType getAnimaType()
	{
		return AnimaType.POSITION;
	}
}
