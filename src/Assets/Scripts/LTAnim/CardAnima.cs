/*
 * Rotates the GameObject about the axis `direct` with an accelerating angular speed until the
 * angle reaches rotateAngle, and reports the halfway point and the end through the half-event
 * callback. onAnimaStart resets the angle at each intro or outro. The base class's FixedUpdate
 * then calls onUpdate on each step until the end angle triggers stop().
 */
using UnityEngine;

public class CardAnima : LTAnimation {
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
	private bool halfPassed = false;
	private float absAngle = 0;

	public delegate void OnHalfEvent(int times);
	private OnHalfEvent mHalfEvent;

	public void SetHalfEvent(OnHalfEvent evt)
	{
		mHalfEvent = evt;
	}

	protected override void onUpdate(float deltaTime)
	{
		mDeltaTime = Time.deltaTime;
		mCurSpeed += accelerate * mDeltaTime;
		mCurAngle += mCurSpeed * mDeltaTime;
		absAngle = Mathf.Abs(mCurAngle);
		if (!halfPassed)
		{
			// absAngle is taken before the clamp below, so a single step that jumps past both
			// rotateAngle/2 and rotateAngle raises event 1 and then event 2 in the same call.
			if (absAngle >= rotateAngle / 2)
			{
				mCurAngle = Mathf.Sign(mCurAngle) * rotateAngle / 2;
				if (mHalfEvent != null)
				{
					mHalfEvent(1);
				}
				halfPassed = true;
			}
		}
		if (absAngle >= rotateAngle)
		{
			mCurAngle = Mathf.Sign(mCurAngle) * rotateAngle;
			if (mHalfEvent != null)
			{
				mHalfEvent(2);
			}
		}


		// The angle is scaled along direct, e.g. rotateAngle 180 with direct (0,0,1) moves Z from
		// 0 to 180 and raises event 1 at 90.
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
		else if (mStatus == LTAnimation.AnimaStatus.OUTRO)
		{
			// The outro reuses the speed reached at the end of the intro, reversed, so it turns
			// from 0 toward -rotateAngle.
			mCurSpeed *= -1;
		}
		halfPassed = false;
		mCurAngle = 0;
	}

	public override LTAnimation.AnimaType getAnimaType()
	{
		return AnimaType.SCALE;
	}
}
