/*
 * Slides the target in a straight line using time-based motion: speed is a vector that starts at
 * startSpeed along the path and grows by accelerate per second. The position is tracked in mCurPos
 * rather than read back from the transform, and written through mTrans. With horizon set, both
 * ends take this component's current y. Subclasses read mCurPos, oriPos and distance to measure
 * progress, and exceptions in onUpdate are logged instead of propagating.
 */
using UnityEngine;

public class LTSlideAnima2 : LTAnimation
{
	public Vector3 startPos;
	public Vector3 endPos;
	
	public float startSpeed;
	public float accelerate;
	
	//刻度间距,用来计算动画速度
	protected float distance;
	//当前的刻度
	protected Vector3 mCurPos;
	//当前速度
	protected Vector3 speed;
	
	protected Vector3 oriPos;
	protected Vector3 destPos;
	
	protected Vector3 direct;

	private float mDeltaTime;

    /// <summary>
    /// 初始化，使用完之前调用
    /// </summary>
    /// <param name="startPos"></param>
    /// <param name="endPos"></param>
    /// <param name="startSpeed"></param>
    /// <param name="accelerate"></param>
    public void init( Vector3 startPos, Vector3 endPos, float startSpeed, float accelerate)
	{
		mCurPos	= new Vector3( startPos.x, startPos.y, startPos.z);
		this.startPos	= new Vector3( startPos.x, startPos.y, startPos.z);
		this.endPos = new Vector3( endPos.x, endPos.y, endPos.z);
		// init does not set speed; onAnimaStart builds it from startSpeed.
		this.startSpeed	= startSpeed;
		this.accelerate	= accelerate;
	}

	public bool horizon = false;
	
	protected override void onAnimaStart()
	{
		base.onAnimaStart();
		
		if( mStatus ==  AnimaStatus.INTRO){
			oriPos = startPos;
			destPos = endPos;
		}else if (mStatus == AnimaStatus.OUTRO){
			oriPos = endPos;
			destPos = startPos;
		}
		if (horizon) {
			// The y comes from this component's own transform, not the target's.
			oriPos.y = transform.localPosition.y;
			destPos.y = transform.localPosition.y;
		}
		mCurPos = oriPos;
		
		speed = (destPos - oriPos).normalized*startSpeed;
		
		direct = (destPos - oriPos).normalized;
		
		target.transform.localPosition = oriPos;
		
		distance	= (destPos - oriPos).sqrMagnitude;
	}
	
	protected override void onUpdate(float deltaTime)
	{
		try{
            mDeltaTime = Time.deltaTime;
            speed += accelerate*mDeltaTime*direct;
            // Only LINE advances the position; COS leaves mCurPos where it is.
            switch (mCurve)
            {
                case CURVE.LINE:
                    {
                        mCurPos += mDeltaTime * speed;
                        break;
                    }
                case CURVE.COS:
                    {
                        break;
                    }
            }
            // Squared lengths are compared; with startSpeed 100, accelerate 0 and a span of 200,
            // arrival comes after about 2 seconds.
            if ((mCurPos - oriPos).sqrMagnitude >= distance)
            {
                mTrans.localPosition = destPos;
                stop();
            }
            else
            {
                mTrans.localPosition = mCurPos;
            }
        }catch (System.Exception ex){
            Debug.LogError(target + "__onUpdate Error : " + ex.Message);
        }
	}

	public override AnimaType getAnimaType()
	{
		return AnimaType.POSITION;
	}
}
