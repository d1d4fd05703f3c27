/*
 * Base class for the step-driven animations: a subclass supplies onUpdate and getAnimaType, and
 * calls stop() once its value reaches the end. startIntro/startOutro set mStatus to INTRO or
 * OUTRO, run the onAnimaStart hook and enable the component. FixedUpdate then waits out timeToShow
 * and calls onUpdate while the status is INTRO or OUTRO. After stop() has turned the status into
 * SHOW or HIDE, it waits out timerToEnd, fires the finish callback and applies the hide, disable
 * or auto-outro options. Listeners get start and finish through callback, and the end of either
 * timer through onTimeReach.
 */
using UnityEngine;

public abstract class LTAnimation : MonoBehaviour {
	public bool removeAnimaAfterFinished = false;

	public enum CURVE {
		LINE,
		LN,
		CONIC,
		COS
		
	}

	public CURVE mCurve = CURVE.LINE;
	public enum AnimaStatus {
		SHOW = 0,
		INTRO = 1,
		HIDE = 2,
		OUTRO = 3,
	}

	public enum AnimaType {
		ALPHA = 0,
		SCALE = 1,
		POSITION = 2,
		SLIDEBOUNCE = 3,
		SCALEBOUND = 4,
	}

	public delegate void onAnimaEvent(LTAnimation target, bool intro, bool finish);
	public delegate void onTimeReachEvent(LTAnimation target, bool show);
	public event onAnimaEvent callback {
		add {
			onCallback += value;
		}

		remove {
			onCallback -= value;
		}
	}
	public event onTimeReachEvent onTimeReach {
		add {
			onTimeReachCallback += value;
		}

		remove { 
			onTimeReachCallback -= value;
		}
	}

	public AnimaStatus mStatus = AnimaStatus.HIDE;
	/// <summary>
	/// disable Self after Outro finished
	/// </summary>
	public bool disableAfterOutro = true;
	public GameObject Tag;
	/// <summary>
	/// True when timerToEnd &gt; 0 at start or reset; a finished intro then starts the outro by
	/// itself.
	/// </summary>
	private bool stopAtEnd = false;
	public bool startOnEnable = false;
	public bool startOnDisable = false;
	public bool hideAfterFinish = false;
	public bool hideAfterIntro = false;
	public bool disableAfterIntro = false;
	/// <summary>
	/// Cleared by onAnimaStart and set again after the finish step, so OnEnable/OnDisable only
	/// auto-start when no animation is in progress.
	/// </summary>
	private bool autoEnabled = true;
	protected GameObject target;
	protected Transform mTrans;
	public AnimaType mType;

	/// <summary>
	/// Auto Start Finish,
	/// </summary>
	public float timerToEnd;

	/// <summary>
	/// if > 0, updates wait timeToShow before running.
	/// </summary>
	public float timeToShow;

	/// <summary>
	///  cost time excute the finish action.
	/// </summary>
	private float mEndTime;

	/// <summary>
	/// Start CD timer. 
	/// </summary>
	private float mStartTime;

	/// <summary>
	///  Accumulated update time.
	/// </summary>
	protected float deltaTime;
	private onAnimaEvent onCallback;

	/// <summary>
	/// Animation Update method
	/// </summary>
	/// <param name="deltaTime">Delta time.</param>
	protected abstract void onUpdate (float deltaTime);

	/// <summary>
	/// return AnimaType to upper class
	/// </summary>
	/// <returns>The anima type.</returns>
	public abstract AnimaType getAnimaType ();

	private onTimeReachEvent onTimeReachCallback;

	private void OnEnable () {
		if (startOnEnable && autoEnabled) {
			reset ();
			startIntro ();
		}
	}

	private void OnDisable () {
		if (startOnDisable && autoEnabled ) {
			startOutro ();
		}
	}

	private void Awake () {
		mType = getAnimaType ();
		target = this.gameObject;
		mStartTime = timeToShow;
		if (target != null) {
			mTrans = target.transform;
		}
		onAwake ();
	}

	private void Start () {

	}

	public virtual void onAwake() {
		
	}

	/// <summary>
	/// Listeners are told before mStatus changes. mEndTime is reloaded here, but not in startOutro.
	/// </summary>
	public virtual void startIntro(bool force = false) {
		if (onCallback != null) {
			onCallback(this, true, false);
		} 
		mEndTime = timerToEnd;
		if (mEndTime > 0) {
			stopAtEnd = true;
		} else {
			stopAtEnd = false;
		}
		if (target == null) {
			target = this.gameObject;
			mTrans = target.transform;
		}
		// The GameObject must be active for Unity to call FixedUpdate.
		if (!target.gameObject.activeSelf) {
			target.gameObject.SetActive (true);
		}
		mStatus = AnimaStatus.INTRO;
		onAnimaStart ();

		if (!enabled || force) {
			enabled = true;
		}
	}

	public virtual void startOutro() {
		if (onCallback != null) {
			onCallback(this, false, false);
		} 

		if (target == null) {
			target = this.gameObject;
			mTrans = target.transform;
		}

		mStatus = AnimaStatus.OUTRO;
		onAnimaStart ();
		if (!enabled) {
			enabled = true;
		}
	}

	/// <summary>
	/// Subclasses call this when their target value is reached. INTRO becomes SHOW and OUTRO
	/// becomes HIDE, which moves FixedUpdate into its finish branch on the next step.
	/// </summary>
	public virtual void stop() {
		if (mStatus == AnimaStatus.INTRO) {
			mStatus = AnimaStatus.SHOW;
		} else if (mStatus == AnimaStatus.OUTRO) {
			mStatus = AnimaStatus.HIDE;
		}

		onAnimationEnd ();

		if (removeAnimaAfterFinished) {
			// Removes only this component; the GameObject stays.
			Destroy (this);
		}
	}

	public virtual void reset() {
		mEndTime = timerToEnd;
		if (mEndTime > 0) {
			stopAtEnd = true;
		} else {
			stopAtEnd = false;
		}

		mStartTime = timeToShow;
	}

	public void bindTarget (GameObject target) {
		this.target = target;
		this.mTrans = target.transform;
	}

	protected virtual void onAnimaStart() {
		autoEnabled = false;
	}

	protected virtual void onAnimationEnd() {
	}

	/// <summary>
	/// Inside FixedUpdate, Time.deltaTime returns the fixed step. The first phase counts mStartTime
	/// down to 0 before any animation runs.
	/// </summary>
	private void FixedUpdate () {
		if (mStartTime > 0) {
			mStartTime -= Time.deltaTime;
			if (mStartTime <= 0) {
				mStartTime = 0;
			}
		} else  {
			// -1 marks the start delay as reported, so onTimeReach(true) fires once per reset.
			if (timeToShow > 0) {
				if (mStartTime == 0) {
					if (onTimeReachCallback != null) {
						onTimeReachCallback(this, true);
					}

					mStartTime = -1;
				}
			}
			deltaTime += Time.deltaTime;
			if (mStatus == AnimaStatus.INTRO || mStatus == AnimaStatus.OUTRO) {
				onUpdate (Time.deltaTime);
			} else {
				// Same countdown for the end delay: e.g. timerToEnd 2 holds a SHOW state for about
				// 2 s before onTimeReach(false) and the outro.
				if (mEndTime > 0) {
					mEndTime -= Time.deltaTime;
					if (mEndTime <= 0) {
						mEndTime = 0;
					}
				} else {
					if (timerToEnd > 0) {
						if (mEndTime == 0) {
							if (onTimeReachCallback != null) {
								onTimeReachCallback(this, false);
							}

							mEndTime = -1;
						}
					}

					// Reached on every fixed step while the status is SHOW or HIDE, the end timer
					// is spent and the component stays enabled.
					if (onCallback != null) {
						onCallback(this, mStatus == AnimaStatus.SHOW, true);
					}

					if (mStatus == AnimaStatus.SHOW) {
						if (stopAtEnd) {
							// The return skips the disable below, because startOutro has already
							// set OUTRO and re-enabled the component.
							this.startOutro();
							return;
						} else {
							if (hideAfterIntro) {
								this.gameObject.SetActive (false);
							}
							if (disableAfterIntro) {
								this.enabled = false;
							}
						}
					} else {
						if (hideAfterFinish) {
							this.gameObject.SetActive (false);
						}
					}

					if (enabled && disableAfterOutro) {
						this.enabled = false;
					}

					autoEnabled = true;
				}
			}
		}
	}
}
