/*
 * Swings the target's local Euler angles along direct between startAngle and endAngle, with speed
 * changing by accelerate each second. Passing endAngle clamps the angle, sets speed to -startSpeed
 * and marks OUTRO. Falling below startAngle either restarts the swing from startAngle in INTRO
 * when loop is set, or stops.
 */
using UnityEngine;

public class LTRotateRevertAnima : LTAnimation
{

	//用来单独计算每一帧的时间
	public	float	mDeltaTime;
	public	float	mCurSpeed;
	public	float	mCurAngle;
	
	protected override void onUpdate(float deltaTime)
	{
		mDeltaTime = Time.deltaTime;
		// 速度变化
		mCurSpeed += accelerate * mDeltaTime;
		mCurAngle +=  mCurSpeed * mDeltaTime;
		
		if ( mCurAngle > endAngle ) {
			mCurAngle = endAngle;
			mDeltaTime = 0.0f;
			// accelerate is not flipped here, so with the defaults (speed -50, accelerate 100) the
			// return slows to zero after 12.5 degrees and turns upward again.
			mCurSpeed = -startSpeed;
			mStatus = AnimaStatus.OUTRO;
		}
		else if (mCurAngle < startAngle) {
			if (loop) {
				mCurAngle	= startAngle;
				mDeltaTime = 0.0f;
				mCurSpeed = startSpeed;
				mStatus = AnimaStatus.INTRO;
			}
			else{
				stop ();

			}
			
		}
		
		// The scalar angle is scaled by direct, so (0,0,1) rotates about z only.
		target.transform.localEulerAngles = mCurAngle * direct;
		
	}

	protected override void onAnimaStart()
	{
		base.onAnimaStart ();
		mDeltaTime = 0;
		mCurSpeed	= startSpeed;
		if( mStatus ==  AnimaStatus.INTRO){
			
		}else if (mStatus == AnimaStatus.OUTRO){
			

		}
	}
	
	public override void startOutro ()
	{
		
	}
	public override AnimaType getAnimaType()
	{
		return AnimaType.SCALE;
	}
	
	public float startAngle = -20f;
	public float endAngle = 20f;

	public	bool	loop = false;

	public	Vector3 direct = new Vector3( 0, 0, 1);


	public float	startSpeed = 50;
	public float	accelerate = 100;

}
