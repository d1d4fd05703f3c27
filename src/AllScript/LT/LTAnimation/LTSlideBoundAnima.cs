/*
 * Slides the target from startPos to endPos in INTRO or back in OUTRO, with a speed vector that
 * grows by accelerate per second on the LINE curve. Arrival needs the position to be at least as
 * far from oriPos as the destination and on the travel side. With bouncing enabled for the current
 * phase, arrival reverses and scales speed once by boundFactory; otherwise, or when speed is
 * small, it stops. INTRO starts at startSpeed, OUTRO from rest.
 */
using UnityEngine;

public class LTSlideBoundAnima : LTAnimation
{

	
	public Vector3 startPos;
	public Vector3 endPos;

	public float startSpeed = 0.2f;
	public float accelerate = 0.1f;


	public bool boundIntro = false;
	public bool boundOutro = false;
	public float boundFactory = -0.2f;

	private Vector3 direction;

	private Vector3 oriPos;

	private Vector3 destPos;

	private bool moved = true;
    
    public override void reset()
    {
        base.reset();
        
    }
	
	protected override void onUpdate(float deltaTime)
	{
		if (mStatus == AnimaStatus.INTRO || mStatus == AnimaStatus.OUTRO) {

			calc ();
		}
	}
	private float mDeltaTime;
	private Vector3 speed;
	private Vector3 mCurPos;
	private void calc(){
		mDeltaTime = Time.deltaTime;
		switch (mCurve) {
			case CURVE.LINE:
				speed += direction * accelerate*mDeltaTime;
				break;
			
			default:
				break;
		}
		
		mCurPos += speed*mDeltaTime;
		
		if ((mCurPos - oriPos).sqrMagnitude >= (destPos - oriPos).sqrMagnitude
		    && (mCurPos - oriPos).normalized == direction) {
			target.transform.localPosition = destPos;
			if ((mStatus == AnimaStatus.INTRO && boundIntro)
			    || (mStatus == AnimaStatus.OUTRO && boundOutro)) {
				// A squared speed of 2 or less (about 1.41 units per second) ends without
				// bouncing.
				if (speed.sqrMagnitude <= 2) {
					stop();
					
				}else{
					// moved is cleared by a bounce, so a second arrival on the very next frame
					// stops instead of bouncing again.
					if (moved) {
						moved = false;
						mCurPos = destPos;
						// With boundFactory -0.2, a speed of 10 along direction becomes 2
						// backwards, until acceleration turns it around.
						speed *= boundFactory;
					}else{
						stop();
					}
					
				}
			} else {
				stop();
			}
		} else {
			moved = true;
			target.transform.localPosition = mCurPos;
		}
		
	}

	protected override void onAnimaStart()
	{
		base.onAnimaStart();
		mDeltaTime = 0;
		if( mStatus ==  AnimaStatus.INTRO){
			oriPos = startPos;
			destPos = endPos;
			target.transform.localPosition = oriPos;
			direction = (destPos - oriPos).normalized;
			speed =  direction*startSpeed;
			mCurPos = startPos;
		}else if (mStatus == AnimaStatus.OUTRO){
			oriPos = endPos;
			destPos = startPos;
			// OUTRO starts with zero speed and moves only through accelerate.
			speed = Vector3.zero;
			mCurPos = endPos;
			target.transform.localPosition = oriPos;
			direction = (destPos - oriPos).normalized;
		}


	}

	public override AnimaType getAnimaType()
	{
		return AnimaType.SLIDEBOUNCE;
	}

}
