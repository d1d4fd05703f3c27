/*
 * Scales the target with an elastic bounce around endScale. INTRO moves from startScale toward
 * endScale, then changeDest sends it alternately above and below endScale with amplitude
 * BounceFactor/(power*changeRate), power rising on every second turn. Once the remaining offset is
 * within limit2 it returns to endScale and stops. OUTRO with boundInOutro first swells toward
 * endScale*(1+BounceFactor) and bounces the same way before heading to startScale; otherwise it
 * goes straight there. Speed is a per-frame step multiplied by 1+accelerate each frame.
 */
using UnityEngine;

public class LTScaleBoundAnima : LTAnimation
{

	
	public	float	startSpeed = 0.2f;
	public	float	accelerate = 0.1f;
	public	float BounceFactor = 0.2f;
	
	
	public	bool	boundInIntro = true;
	public	bool	boundInOutro = true;
	
	public int limitRate = 1000;
	public int boundLimitRate = 50;
	
	public int changeRate = 2;


	
	public Vector3 startScale;
	public Vector3 endScale;
	
	//当前的刻度
	protected Vector3 mCurScale;
	//当前速度
	protected float mCurSpeed;
	
	protected Vector3 oriScale;
	protected Vector3 destScale;

    protected Vector3 direct;

	private bool upper = true;
	private int power;
	
	private float limit;
	private float limit2;
	private bool bounding = false;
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
		this.startScale	= new Vector3(startScale.x, startScale.y, startScale.z);
		this.endScale = new Vector3( endScale.x, endScale.y, endScale.z);
		
		mCurSpeed	= this.startSpeed	= startSpeed;
		this.accelerate	= accelerate;
		
	}
	
	
	protected override void onAnimaStart()
	{
		base.onAnimaStart();
		
		// power starts at 1 for every run, so the first bounce uses the full
		// BounceFactor/changeRate amplitude.
		power = 1;
		

		
		if( mStatus ==  AnimaStatus.INTRO){
			oriScale = startScale;
			bounding = false;
			destScale = endScale;
		}else if (mStatus == AnimaStatus.OUTRO){
			oriScale = endScale;
			if (boundInOutro) {
				bounding = true;
				// With BounceFactor 0.2 the outro first grows to 1.2 times endScale before
				// shrinking.
				destScale = endScale * (1+BounceFactor);
			}else{
				bounding = false;
				destScale = startScale;
			}
		}
		mCurScale = oriScale;
		mCurSpeed = startSpeed;
		
		direct = (destScale - oriScale).normalized;
		
		target.transform.localScale = oriScale;
		
		limit = (destScale - oriScale).sqrMagnitude/limitRate;
		// limit2 is fixed at start from this run's first destination; for INTRO with endScale
		// (1,1,1) it is 0.64*3/50 = 0.0384, so a first bounce to 1.1 (offset 0.03) already counts
		// as spent.
		limit2 = (destScale*(1 - BounceFactor)).sqrMagnitude / boundLimitRate;
	}
	protected override void onAnimationEnd ()
	{
		base.onAnimationEnd ();
		power = 0;
		target.transform.localScale = destScale;
	}
	
	/// <summary>
	/// Starts the next bounce leg from the point just reached, restarting speed and recomputing
	/// direction and the arrival limit for the new span.
	/// </summary>
	private void changeDest(){
		mCurScale = destScale;
		
		oriScale = destScale;
		
		mCurSpeed = startSpeed;
		
		target.transform.localScale = mCurScale;
		
		// power rises before each downward leg, so amplitudes go 1/(1*2), 1/(2*2), 1/(2*2),
		// 1/(3*2)... of BounceFactor with changeRate 2.
		if (upper == false) {
			power++;
		}
		if (upper == true) {
			destScale = endScale * (1 + BounceFactor * (1f/(power*changeRate)));
		} else {
			destScale = endScale * (1 - BounceFactor * (1f/(power*changeRate)));
		}
		direct = (destScale - oriScale).normalized;
		limit = (destScale - oriScale).sqrMagnitude/limitRate;
		upper = !upper;
	}
	
	protected override void onUpdate(float deltaTime)
	{
		if (mStatus == AnimaStatus.INTRO || mStatus == AnimaStatus.OUTRO) {
			mCurSpeed *= 1+accelerate;
			mCurScale = target.transform.localScale + direct*mCurSpeed;
			
			// Arrival means within limit of the destination or farther from oriScale than the full
			// span.
			if ((mCurScale - destScale).sqrMagnitude <= limit || (destScale - oriScale).sqrMagnitude <= (mCurScale - oriScale).sqrMagnitude) {
				target.transform.localScale = destScale;
				if (mStatus == AnimaStatus.INTRO) {
					// Reaching exactly endScale after bouncing is the final settle, so the
					// animation stops.
					if (bounding && destScale == endScale) {
						stop();
					}else if (bounding && (destScale - endScale).sqrMagnitude <= limit2) {
						// the bounce is spent: back to endScale, then stop there
						changeDest();
						destScale = endScale;
						direct = (destScale - oriScale).normalized;
					}else{
						bounding = true;
						changeDest();
					}
					
				} else {
					if (bounding) {
						// When the outro bounce is spent, the leg switches to endScale to
						// startScale, with the transform taking this frame's stepped scale.
						if ((destScale - endScale).sqrMagnitude <= limit2) {
							bounding = false;
							oriScale = endScale;
							destScale = startScale;
							target.transform.localScale = mCurScale;
							direct = (destScale - oriScale).normalized;
						}else{
							changeDest();
						}
					}else{
						stop ();
					}
				}
				
				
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
		return AnimaType.SCALEBOUND;
	}

}
