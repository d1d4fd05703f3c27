/*
 * Scales the target from startScale to endScale in INTRO and back in OUTRO, stepping along a
 * straight line in scale space. Speed is a per-frame step multiplied by 1+accelerate each frame,
 * not scaled by deltaTime. onUpdate stops when the scale is within limit of the destination or has
 * passed it, onAnimationEnd snaps to the destination, and in any other state the component
 * disables itself.
 */
using UnityEngine;

public class LTScaleAnima : LTAnimation
{
	public Vector3 startScale;
	public Vector3 endScale;
	public float startSpeed;
	public float accelerate;
	
	//刻度间距,用来计算动画速度
	protected float distance;
	//当前的刻度
	protected Vector3 mCurScale;
	//当前速度
	protected float mCurSpeed;
	
	protected Vector3 oriScale;
	protected Vector3 destScale;
	
	protected Vector3 direct;
	//限制值
	public int limitRate = 1000;

	private float limit;
    /// <summary>
    /// 初始化，使用完之前调用
    /// </summary>
    /// <param name="startScale"></param>
    /// <param name="endScale"></param>
    /// <param name="startSpeed"></param>
    /// <param name="accelerate"></param>
    public void init( Vector3 startScale, Vector3 endScale, float startSpeed, float accelerate)
	{
		mCurScale	= new Vector3( startScale.x, startScale.y, startScale.z);
		this.startScale	= new Vector3( startScale.x, startScale.y, startScale.z);
		this.endScale = new Vector3( endScale.x, endScale.y, endScale.z);
		// The chained assignment sets both the current and stored start speed.
		mCurSpeed	= this.startSpeed	= startSpeed;
		this.accelerate	= accelerate;
		distance	= (endScale - startScale).sqrMagnitude;
		limit		= (destScale - oriScale).sqrMagnitude / limitRate;
	}
	
	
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
		mCurScale = oriScale;
		mCurSpeed = startSpeed;
		
		direct = (destScale - oriScale).normalized;
		
		target.transform.localScale = oriScale;
	}
	protected override void onAnimationEnd ()
	{
		target.transform.localScale = destScale;
		base.onAnimationEnd ();
	}
	protected override void onUpdate(float deltaTime)
	{
		if (mStatus == AnimaStatus.INTRO || mStatus == AnimaStatus.OUTRO) {
			// For example startSpeed 0.01 and accelerate 0.1 give steps of 0.011, 0.0121 and so
			// on, so timing depends on frame rate.
			mCurSpeed *= 1+accelerate;
			// The step starts from the transform's current scale, not from mCurScale.
			mCurScale = target.transform.localScale + direct*mCurSpeed;
			// The second test catches overshoot: being farther from oriScale than the whole span.
			if ((mCurScale - destScale).sqrMagnitude <= limit || (destScale - oriScale).sqrMagnitude <= (mCurScale - oriScale).sqrMagnitude) {
				target.transform.localScale = destScale;
				stop ();
			} else {
				target.transform.localScale = mCurScale;
			}
		} else {
			if (enabled) {
				enabled = false;
			}

		}
	}

	public override AnimaType getAnimaType()
	{
		return AnimaType.POSITION;
	}

}
