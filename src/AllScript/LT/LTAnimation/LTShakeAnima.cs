/*
 * Rocks the target back and forth about direction between minAngle and maxAngle at startSpeed
 * degrees per second, reversing at each bound. A counter of bound hits, refilled from
 * timeBeteenTimes, decides when to rest: when it is empty the next hit starts a rest of
 * timeBetween seconds with the rotation held at zero. startOutro stops and leaves the target at
 * angleAfterOutro.
 */
using UnityEngine;

public class LTShakeAnima : LTAnimation
{
	
	public float startSpeed = 10;
	
	public float minAngle = -20;
	public float maxAngle = 20;
	
	public	Vector3 direction = Vector3.up;
	public float angleAfterOutro = 0;

	public	int		timeBeteenTimes;
	public	float	timeBetween;

	//time between
	private float mTimeBetween;
	private float mTimeBetweenTimes;

	private float mCurSpeed;
	private float mCurAngle;
	//过去时间
	private float mDeltaTime;


	public override void onAwake ()
	{
		base.onAwake ();
	}

	protected override void onAnimaStart()
	{
		base.onAnimaStart();
		mCurSpeed = startSpeed;
		// The start angle is the Euler angles' component along direction, which reads 0..360, so a
		// tilt of -10 reads 350 and is clamped to maxAngle on the first frame.
		mCurAngle = Vector3.Dot( target.transform.localRotation.eulerAngles, direction);
	}

	protected override void onUpdate(float deltaTime)
	{
		mDeltaTime = Time.deltaTime;
		if (mTimeBetween > 0) {
			mTimeBetween -= mDeltaTime;
			// During a rest the displayed rotation is zero but mCurAngle keeps its bound value, so
			// motion resumes from the bound.
			target.transform.localRotation = Quaternion.AngleAxis( 0, direction);
			return;
		}

		mCurAngle += mCurSpeed * mDeltaTime;

		if(mCurAngle > maxAngle)
		{
			mCurAngle = maxAngle;
			mCurSpeed *= -1;

			// The counter starts at 0, so the first hit rests; with timeBeteenTimes 3, later rests
			// come on every fourth hit.
			if(mTimeBetweenTimes > 0){
				mTimeBetweenTimes--;

			}else{
				mTimeBetween = timeBetween;
				mTimeBetweenTimes = timeBeteenTimes;
			}

		}else if( mCurAngle < minAngle)
		{
			mCurAngle = minAngle;
			mCurSpeed *= -1;

			if(mTimeBetweenTimes > 0){
				mTimeBetweenTimes--;
			}else{

				mTimeBetween = timeBetween;
				mTimeBetweenTimes = timeBeteenTimes;
			}
		}
		
		target.transform.localRotation = Quaternion.AngleAxis( mCurAngle, direction);

		
	}

	public override void startIntro (bool force)
	{
		base.startIntro (force);
	}

	public override void startOutro()
	{
		stop ();
		target.transform.localRotation = Quaternion.AngleAxis( angleAfterOutro, direction);

	}

	public override AnimaType getAnimaType()
	{
		return AnimaType.POSITION;
	}
}
