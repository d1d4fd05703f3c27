/*
 * Makes an alpha animation flicker: each time stop() ends an intro or an outro, the opposite one
 * is started, until `times` cycles have run.
 */
using UnityEngine;

public class LTFlickerAnima : LTAlphaAnima {
	public int times = 3;
	private int curTimes = 0;

	public bool startAtIntro = false;
	protected override void onAnimaStart()
	{
		base.onAnimaStart();
	}

	protected override void onUpdate(float deltaTime)
	{
		base.onUpdate(deltaTime);
	}

	protected override void onAnimationEnd ()
	{
		base.onAnimationEnd ();
		// E.g. with times 3, this branch runs intro/outro three times and ends at HIDE. The other
		// branch counts finished intros and ends at SHOW. curTimes returns to 0 for the next run.
		if (startAtIntro) {
			if (mStatus == LTAnimation.AnimaStatus.HIDE) {
				++curTimes;	
				if (curTimes < times) {
					startIntro (false);
				} else {
					curTimes = 0;
				}
			} else if (mStatus == LTAnimation.AnimaStatus.SHOW) {
				startOutro ();
			}
		} else {
			if (mStatus == LTAnimation.AnimaStatus.SHOW) {
				++curTimes;	
				if (curTimes < times) {
					startOutro ();
				} else {
					curTimes = 0;
				}
			} else if (mStatus == LTAnimation.AnimaStatus.HIDE) {
				startIntro (false);
			}
		}
	}
}
