/*
 * Slides the target's local position in a straight line from startPos to endPos in INTRO, or back
 * in OUTRO. Speed is a per-frame step multiplied by 1+accelerate each frame, not scaled by
 * deltaTime. Each frame steps from the transform's current position and, once the squared distance
 * from the origin reaches the squared span, snaps to the destination and stops. In any other state
 * the component disables itself.
 */
using UnityEngine;

public class LTSlideAnima : LTAnimation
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
	protected float mCurSpeed;
	
	protected Vector3 oriPos;
	protected Vector3 destPos;
	
	protected Vector3 direct;
	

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
		mCurSpeed	= this.startSpeed	= startSpeed;
		this.accelerate	= accelerate;
		distance	= (endPos - startPos).sqrMagnitude;
	}
	
	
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
		mCurPos = oriPos;
		mCurSpeed = startSpeed;
		
		direct = (destPos - oriPos).normalized;
		
		target.transform.localPosition = oriPos;
		
		// distance holds a squared length and is recomputed here for this run's direction.
		distance	= (destPos - oriPos).sqrMagnitude;
	}
	
	protected override void onUpdate(float deltaTime)
	{
		if (mStatus == AnimaStatus.INTRO || mStatus == AnimaStatus.OUTRO) {
			mCurSpeed *= 1+accelerate;
			mCurPos = target.transform.localPosition + direct*mCurSpeed;
			// With a span of 0 to 10 (squared 100), a step ending at 10.3 gives 106.09, so it
			// snaps to 10 and stops.
			if ((mCurPos - oriPos).sqrMagnitude >= distance) {
				target.transform.localPosition = destPos;
				stop ();
			} else {
				target.transform.localPosition = mCurPos;
			}
		} else {
			
			enabled = false;
		}
	}

	public override AnimaType getAnimaType()
	{
		return AnimaType.POSITION;
	}
}
