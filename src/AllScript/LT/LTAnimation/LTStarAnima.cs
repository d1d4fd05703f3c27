/*
 * Grows the target's scale from startScale toward endScale when started in INTRO, using time-based
 * motion. Speed rises by accelerate per second, and each frame steps the scale along the path by
 * speed times deltaTime. When the next step would reach or pass the span, the scale is set to
 * endScale and the animation stops. Starting in OUTRO sets no speed, path or scale.
 */
using UnityEngine;


public class LTStarAnima : LTAnimation
{
	public Vector3  startScale = Vector3.one;
	public Vector3  endScale = Vector3.one;
	
	public float startSpeed;
	public float accelerate;
	
	protected float mCurSpeed;
	
	public	Vector3 mCurScale;
	
	protected Vector3 oriScale;
	protected Vector3 destScale;
	
	protected Vector3 direct;
	
	private Vector3 tmpScale;
	
	//刻度间距,用来计算动画速度
	private float distance;

	protected override void onAnimaStart()
	{
		base.onAnimaStart();
		
		
		
		if( mStatus ==  AnimaStatus.INTRO){
			mCurSpeed = startSpeed;
			oriScale = startScale;
			destScale = endScale;
			
			direct = (destScale - oriScale).normalized;
			distance= Vector3.Distance( destScale, oriScale);
					
			mTrans.localScale = oriScale;
		}
	}
	
	protected override void onUpdate(float deltaTime)
	{
		// This class advances with the deltaTime argument rather than reading Time.deltaTime.
		mCurSpeed += accelerate*deltaTime;
		mCurScale = mTrans.localScale;
		tmpScale = mCurScale + direct*mCurSpeed*deltaTime;
		
		
		
		if (distance <= Vector3.Distance( tmpScale, oriScale)) {
			mTrans.localScale = mCurScale;
			// The write after the branch leaves the transform at destScale on arrival.
			mCurScale = destScale;
			
			
			stop ();
		} else {
			mCurScale = tmpScale;
		}
		
		mTrans.localScale = mCurScale;
		
	}

	public override AnimaType getAnimaType()
	{
		return AnimaType.SCALE;
	}
}
