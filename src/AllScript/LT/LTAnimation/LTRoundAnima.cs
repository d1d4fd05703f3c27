/*
 * Moves the target along a circle, or an ellipse when xRate and yRate differ, around origon in the
 * x-y plane. Angular speed changes by accelerate each second, and the radius grows in INTRO and
 * shrinks otherwise by radioAccelerate per second, clamped to minRadio..maxRadio. onAwake can
 * derive centre and radius from two tag objects. onAnimaStart and reset restore angle, speed,
 * radius and swept angle, and both the start and each onUpdate call setPosition, which stops once
 * the swept angle reaches angleCount.
 */
using UnityEngine;

public class LTRoundAnima : LTAnimation
{
	
	/// <summary>
	/// 圆点
	/// </summary>
	public Vector2 origon = Vector3.zero;
	/// <summary>
	/// 半径
	/// </summary>
	public float radio = 1;
	public GameObject tag1 = null;
	public GameObject tag2 = null;
	public bool useTag = false;
	/// <summary>
	/// The angle count.
	/// </summary>最大角度
	public float angleCount = 360;

	/// <summary>
	/// The start angle.
	/// </summary>起始角度
	public float startAngle = 0;

	/// <summary>
	/// The rotate speed.
	/// </summary>起始角速度
	public float rotateSpeed = 100;
	public float minRadio = 100;

	/// <summary>
	/// The max radio.
	/// </summary> 最大半径
	public float maxRadio = 300;

	/// <summary>
	/// The accelerate.
	/// </summary>角加速度
	public float accelerate = 0;
	public float radioAccelerate = 100;

	/// <summary>
	/// Is clockwise.
	/// </summary>圆周如何运动
	public bool isClockwise = true;
	public bool stopBaseOnRadio = false;

	public float xRate = 1;
	public float yRate = 1;
	/// <summary>
	/// The rotatedAngle.
	/// </summary>
	private float rotatedAngle = 0;
	/// <summary>
	/// The m current speed.
	/// </summary>
	private float mCurSpeed = 0;
	/// <summary>
	/// The m current angle.
	/// </summary>
	private float mCurAngle;
	/// <summary>
	/// The m current position.
	/// </summary>
	private Vector3 mCurPos;

	float mDeltaTime;
	/// <summary>
	/// The m current radio.
	/// </summary>
	private float mCurRadio;
	private float tempX;
	private float tempY;
	private float angleStep;

    public override void onAwake()
    {
        if (useTag)
        {

            // A missing tag takes the other tag's position, giving radius 0 at that tag; with tags
            // at (0,0) and (6,8) the centre is (3,4) and the radius 5.
            Vector3 pos1 = tag1 != null ? tag1.transform.localPosition : Vector3.zero;
            Vector3 pos2 = tag2 != null ? tag2.transform.localPosition : Vector3.zero;
            if (tag1 == null)
            {
                pos1 = pos2;
            }
            if (tag2 == null)
            {
                pos2 = pos1;
            }
            origon = new Vector2((pos1.x + pos2.x) / 2, (pos1.y + pos2.y) / 2);
            radio = Mathf.Sqrt((pos1.x - pos2.x) * (pos1.x - pos2.x) + (pos1.y - pos2.y) * (pos1.y - pos2.y)) / 2;

        }
    }

	protected override void onAnimaStart()
	{
		base.onAnimaStart ();
		
		if( mStatus == AnimaStatus.INTRO){
			mCurAngle = startAngle;
		}else if (mStatus == AnimaStatus.OUTRO){
			// OUTRO begins at angle 0 rather than startAngle.
			mCurAngle = 0;
		}
		// With mDeltaTime at zero, the setPosition call below places the target at its start point
		// without advancing it.
		mDeltaTime = 0;
		rotatedAngle = 0;
		mCurSpeed	= rotateSpeed;
		mCurRadio = radio;
		
		
		setPosition ();

	}
	public override void reset ()
	{
		base.reset ();
		mCurAngle = startAngle;
		mDeltaTime = 0;
		mCurSpeed = rotateSpeed;
		rotatedAngle = 0;
		mCurRadio = radio;
		
	}
	
	protected override void onUpdate(float deltaTime)
	{
		mDeltaTime = Time.deltaTime;
		
		setPosition ();

	}

	private void setPosition(){
		
		// The test uses the sweep from earlier frames, so the stop comes on the frame after
		// angleCount is passed.
		if (rotatedAngle >= angleCount) {
			stop();
			return;
		}

		// 速度变化
		mCurSpeed += accelerate * mDeltaTime;
		// 半径变化
		
		if (mStatus == AnimaStatus.INTRO)
		{
			
			mCurRadio += radioAccelerate * mDeltaTime;
		}
		else
		{
			
			mCurRadio -= radioAccelerate * mDeltaTime;
		}
		
		// With stopBaseOnRadio, touching either radius bound stops the animation, though this
		// frame's position is still written below.
		if ( mCurRadio > maxRadio ) {
			mCurRadio = maxRadio;
			if (stopBaseOnRadio) {
				stop ();
			}
		}
		else if (mCurRadio < minRadio) {
			mCurRadio = minRadio;
			if (stopBaseOnRadio) {
				stop();
			}
		}
		angleStep = mDeltaTime*mCurSpeed;
		// rotatedAngle counts the sweep regardless of direction and is what the angleCount limit
		// is checked against.
		rotatedAngle += angleStep;
		if (mStatus == AnimaStatus.INTRO) {
			if (isClockwise) {
				//角度顺时针后退
				mCurAngle -= angleStep;
				// Past angleCount the angle snaps to the end of the arc; with startAngle 0 and
				// angleCount 360 a clockwise INTRO ends at -360.
				if (rotatedAngle > angleCount) {
					mCurAngle = startAngle - angleCount;
				}
			} else {
				//角度逆时针后退
				mCurAngle += angleStep;
				if (rotatedAngle > angleCount) {
					mCurAngle = angleCount + startAngle;
				}
			}
		} else {
			if (isClockwise) {
				//顺时针旋转
				mCurAngle += angleStep;
			} else {
				//逆时针旋转
				mCurAngle -= angleStep;
			}
			// In OUTRO, overshooting angleCount snaps the angle back to startAngle.
			if (rotatedAngle > angleCount) {
				mCurAngle = startAngle;
			}
		}
		// Angle 0 lies on +x and larger angles turn toward +y; xRate and yRate stretch each axis.
		tempX = mCurRadio * Mathf.Cos (mCurAngle * Mathf.Deg2Rad)* xRate;
		tempY = mCurRadio * Mathf.Sin (mCurAngle * Mathf.Deg2Rad) * yRate;
		
		tempX += origon.x;
		tempY += origon.y;
		
		// The target's z is read back and kept.
		mCurPos = target.transform.localPosition;
		
		mCurPos.x	= tempX;
		mCurPos.y	= tempY;

		target.transform.localPosition = mCurPos;
		
	}
	
	public override AnimaType getAnimaType()
	{
		return AnimaType.POSITION;
	}

}
