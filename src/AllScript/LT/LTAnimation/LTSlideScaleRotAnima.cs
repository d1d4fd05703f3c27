/*
 * Adds a rotation about rotaDiect from 0 to rotaTotal degrees over slide progress, on top of the
 * slide and scale, clearing rotation before start and at the end.
 */
using UnityEngine;

public class LTSlideScaleRotAnima : LTSlideScaleAnima
{

	public float rotaTotal;
	public Vector3 rotaDiect = Vector3.up;

	protected float curRotate = 0;
	
    protected override void onAnimaStart()
	{
		curRotate = 0;
		mTrans.localEulerAngles = Vector3.zero;
		mTrans.localScale = Vector3.one;
		base.onAnimaStart();
	}

	protected override void onAnimationEnd ()
	{
		mTrans.localEulerAngles = Vector3.zero;
		base.onAnimationEnd ();
	}
	
	protected override void onUpdate(float deltaTime)
	{
		// Uses the same squared progress ratio, so rotation is slow early and fast near the end.
		mTrans.localEulerAngles = Mathf.Lerp (0, rotaTotal, (mCurPos - oriPos).sqrMagnitude / distance) * rotaDiect;
		base.onUpdate (deltaTime);

	}

	
}
