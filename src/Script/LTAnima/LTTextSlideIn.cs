/*
 * Slides this object's local position from one point to another and fades an optional UIWidget's
 * alpha in step, once per frame while the component is enabled. Awake works out the path length
 * and acceleration for the chosen mode. startIntro and startOutro set the direction and turn the
 * component on. Update calls slide only during Intro or Outro, and slide turns the component off
 * once progress reaches 1.
 */
using UnityEngine;

[AddComponentMenu("LTUI/Anima/LTTextSlideIn")]
//title 滑动出现
public class LTTextSlideIn : MonoBehaviour {
	public enum STATUS{
		Intro,
		Outro,
		Hide,
		Show
	}
	
	public enum SLIDEMODE{
		TIME,
		DISTANCE,
		ACCELERATE
	}
	
	public Vector3 startPos;
	public Vector3 endPos;
	// alpha values
	public float startAlpha = 0;
	public float endAlpha = 1;
	
	public bool resetOnEnable = true;
	public bool startOnEnable = false;
	//show the effect after a certain time
	public float timeToStart;
	public float timeCount;
	//the speed at the begining
	public float startSpeed;
	public float maxSpeed;
	private Vector3 offset;
	private float startTime;
	private float deltaTime;
	private float slideAcceleration;
	private float destAlpha;
	private Vector3 destPos;
	private float oriAlpha;
	private Vector3 oriPos;
	private float distance;
	private UIWidget widget;
	private float speed;
	// set while startIntro/startOutro enable the component, so that OnEnable leaves them be
	private bool starting;
	//status
	public STATUS mStatus = STATUS.Hide;
	//slide mode
	public SLIDEMODE mSlideMode = SLIDEMODE.TIME;
	void Awake()
	{
		distance = (endPos - startPos).sqrMagnitude;
		distance = Mathf.Sqrt(distance);
		startTime = timeToStart;
		widget = GetComponent<UIWidget>();
		switch(mSlideMode)
		{
		case SLIDEMODE.TIME:
			// Constant acceleration taking speed from startSpeed to maxSpeed over timeCount
			// seconds; e.g. 0 to 10 over 2 s gives 5 per second squared.
			slideAcceleration =  (maxSpeed-startSpeed)/timeCount;
			break;
		case SLIDEMODE.DISTANCE:
			// Solves distance = v0·t + a·t²/2 for a, so the path is covered in exactly timeCount;
			// e.g. distance 10, startSpeed 2, timeCount 2 gives 2*(10-4)/4 = 3. ACCELERATE keeps 0
			// here.
			slideAcceleration =2f*(distance-startSpeed*timeCount)/Mathf.Pow(timeCount,2);
			break;
		}	
	}
	void OnEnable()
	{
		if(starting)
			return;
		if(resetOnEnable)
		{
			reset();
		}
		if(startOnEnable)
		{
			startIntro();
		}
		else
		{
			// Without startOnEnable the component switches itself off, so Update does nothing
			// until startIntro or startOutro.
			enabled = false;
		}
	}
	void Update()
	{
		switch(mStatus)
		{
			case STATUS.Intro:
			case STATUS.Outro:
				slide();
				break;
		}
	}
	//reset parameters
	void reset(){
		speed = startSpeed;
		startTime = timeToStart;
		deltaTime = 0;
		destPos = endPos;
		oriPos = startPos;
		destAlpha  = endAlpha;
		oriAlpha = startAlpha;
		//reset status
		mStatus = STATUS.Hide;
	}
	//slide accelerate
	void slide(){
		float deltaT = Time.deltaTime;
		//check if it need to wait for the time coming
		Vector3 pos;
		float alpha;
		float timePercentage;
		// The delay is restored only by reset, so a later start that skips OnEnable moves at once.
		if(startTime>0){
			startTime-=deltaT;
		}
		else{
			deltaTime += deltaT;
			if(mSlideMode == SLIDEMODE.TIME)
			{
				speed+=slideAcceleration*deltaT;
				// Progress is current speed times elapsed time over timeCount, not the distance
				// actually covered.
				timePercentage =speed*deltaTime/timeCount;
			}
			else{
				// Distance covered under constant acceleration, as a fraction of the whole path;
				// with ACCELERATE the acceleration is 0, so it moves at startSpeed.
				float dis = startSpeed*deltaTime + slideAcceleration*Mathf.Pow(deltaTime,2)/2;
				timePercentage = dis/(distance);
			}
			pos = Vector3.Lerp(oriPos,destPos,timePercentage);
			alpha = Mathf.Lerp(oriAlpha,destAlpha,timePercentage);
			// Snaps to the exact end values and disables itself, which stops further Update calls.
			if(Mathf.Abs(timePercentage)>=1){
				transform.localPosition = destPos;
				if(widget!=null)
				widget.alpha = destAlpha;
				//update status
				if(mStatus == STATUS.Intro)
				{
					mStatus = STATUS.Show;
				}else if(mStatus == STATUS.Outro)
				{
					mStatus = STATUS.Hide;
				}
				enabled = false;
			}
			else{
				transform.localPosition = pos;
				if(widget!=null)
				widget.alpha = alpha;
			}
			
		}
	}
	/// <summary>
	/// Starts effect with default properties
	/// </summary>
	public void startIntro(){
		starting = true;
		enabled = true;
		starting = false;
		mStatus = STATUS.Intro;
		deltaTime = 0;
		destPos = endPos;
		destAlpha  = endAlpha;
		oriPos = startPos;
		oriAlpha = startAlpha;
		speed = startSpeed;
		offset = destPos - oriPos;
		transform.localPosition = oriPos;
		if(widget!=null)
		widget.alpha = oriAlpha;
	}
	public void startOutro(){
		starting = true;
		enabled = true;
		starting = false;
		mStatus = STATUS.Outro;
		deltaTime = 0;
		// Origin and destination are swapped so the same slide runs backwards.
		destPos = startPos;
		destAlpha = startAlpha;
		oriPos = endPos;
		oriAlpha = endAlpha;
		speed = startSpeed;
		offset = destPos - oriPos;
		transform.localPosition = oriPos;
		if(widget!=null)
		widget.alpha = oriAlpha;
	}
}
