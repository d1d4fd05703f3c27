/*
 * Rotates the GameObject about `direct` with an accelerating angular speed, starting from 0, until
 * the angle's magnitude reaches rotateAngle, then calls stop(). Clamping keeps the last step from
 * overshooting.
 */
using UnityEngine;

public class LTRotateAnima : LTAnimation {
	public Vector3 direct = new Vector3(0, 0, 1);

	/// <summary>
	/// One Half 180 / 2 = 90.
	/// </summary>
	public float rotateAngle;
	public float startSpeed;
	public float accelerate;
	private float mDeltaTime;

	/// <summary>
	/// the current speed of this animaion.
	/// </summary>
	private float mCurSpeed;
	private float mCurAngle;

	protected override void onUpdate(float deltaTime)
	{
		mDeltaTime = Time.deltaTime;
		mCurSpeed += accelerate * mDeltaTime;
		mCurAngle += mCurSpeed * mDeltaTime;
		if (Mathf.Abs(mCurAngle) > rotateAngle) {
			mCurAngle = Mathf.Sign(mCurAngle) * rotateAngle;
		}


		target.transform.localEulerAngles = mCurAngle * direct;
		if (Mathf.Abs(mCurAngle) >= rotateAngle)
		{
			this.stop();
		}
		
	}

	protected override void onAnimaStart()
	{
		base.onAnimaStart();
		if (mStatus == LTAnimation.AnimaStatus.INTRO)
		{
			mCurSpeed = startSpeed;
		}
		else if (mStatus == LTAnimation.AnimaStatus.OUTRO) {
			// The outro reverses the speed left from the intro and restarts at angle 0, so it
			// rotates toward -rotateAngle.
			mCurSpeed *= -1;
		}
		mCurAngle = 0;
	}

	public override LTAnimation.AnimaType getAnimaType()
	{
		return AnimaType.SCALE;
	}
}
