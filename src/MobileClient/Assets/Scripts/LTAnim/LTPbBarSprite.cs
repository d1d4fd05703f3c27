/*
 * Animates a UISprite's fillAmount from a starting amount toward a target, upward for the show
 * calls and downward for the hide calls. Each show or hide method sets the direction, the start,
 * the target and the mode, fires onStart and enables the component. Update then steps the fill
 * each frame; once the target is reached, it snaps to it, fires onEnd and disables itself. TIME
 * mode interpolates over `time` seconds. DELTA mode adds or subtracts a fixed `delta` every frame,
 * so its duration depends on the frame rate.
 */
using UnityEngine;


public class LTPbBarSprite : MonoBehaviour {
	public enum TYPE {
		TIME,
		DELTA
	}
	public UISprite progress;

	// this flag is just for debug show.
	public string tag;

	/// <summary>
	/// if show by time mode, it means the animation excute time.
	/// </summary>
	public float time = 1;

	/// <summary>
	/// if show by delta mode, it means every frame progress.fillAmount add this.delta.
	/// </summary>
	public float delta = 0.02f;

	/// <summary>
	/// Picks the direction Update moves in and the value onEnd reports.
	/// </summary>
	private bool isIntentToShow;
	private TYPE mShowType = TYPE.TIME;
	private TYPE mHideType = TYPE.TIME;
	private float mCurTime;
	private float targetAmount;
	private float fromAmount;

	// if fromAmount < 0, then amount = progess.fillAmount.
	private float curAmount = 0;

	public delegate void OnShowEvent(bool show);
	public delegate void OnEndEvent(bool show);
	private OnShowEvent onShow;
	private OnEndEvent onEndEvent;
	public event OnShowEvent onStart {
		add {
			onShow += value;
		}
		remove {
			onShow -= value;
		}
	}
	public event OnEndEvent onEnd {
		add {
			onEndEvent += value;
		}
		remove {
			onEndEvent -= value;
		}
	}
	/// <summary>
	/// The bar starts empty; each show method sets the amount again.
	/// </summary>
	private void Awake () {
		progress.fillAmount = 0;
	}
	/// <summary>
	/// A fromAmount below 0 continues from the current fill instead of resetting it.
	/// </summary>
	public void showByTime (float time, float fromAmount, float targetAmount = 1) {
		if (onShow != null) {
			onShow(true);
		}
		isIntentToShow = true;
		this.time = time;
		mCurTime = 0;

		// when curamount = -1, then not to change progress's value.
		if (fromAmount >= 0) {
			curAmount = fromAmount;
			progress.fillAmount = curAmount;
		}
		this.fromAmount = fromAmount;
		if (this.fromAmount < 0) {
			this.fromAmount = progress.fillAmount;
			curAmount = progress.fillAmount;
		}

		this.targetAmount = targetAmount;
		mShowType = TYPE.TIME;
		enabled = true;
	}

	/// <summary>
	/// Show the pb bar Sprite by delta, delta is the value of each delta time.
	/// </summary>
	/// <param name="delta">Delta.</param>
	/// <param name="fromAmount">From amount.</param>
	/// <param name="targetAmount">Target amount.</param>
	public void showByDelta (float delta, float fromAmount, float targetAmount = 1) {
		if (onShow != null) {
			onShow(true);
		}
		isIntentToShow = true;
		this.delta = delta;
		mShowType = TYPE.DELTA;
		enabled = true;
		if (fromAmount >= 0) {
			curAmount = fromAmount;
			progress.fillAmount = curAmount;
		}
		this.fromAmount = fromAmount;
		if (this.fromAmount < 0) {
			this.fromAmount = progress.fillAmount;
			curAmount = progress.fillAmount;
		}
		this.targetAmount = targetAmount;
	}

	public void hideByTime (float time, float fromAmount, float targetAmount = 0) {
		if (onShow != null) {
			onShow(false);
		}

		// Only a positive fromAmount overwrites the bar; a negative one takes the current fill.
		if (fromAmount > 0) {
			curAmount = fromAmount;
			progress.fillAmount = curAmount;
		}

		this.fromAmount = fromAmount;
		if (this.fromAmount < 0) {
			this.fromAmount = progress.fillAmount;
			curAmount = progress.fillAmount;
		}

		this.targetAmount = targetAmount;

		isIntentToShow = false;

		// A time of 0 or less keeps the previous duration.
		if (time > 0) {
			this.time = time;
		}

		mCurTime = 0;
		mShowType = TYPE.TIME;
		enabled = true;
	}

	public void hideByDelta (float delta, float fromAmount, float targetAmount = 0) {
		if (onShow != null) {
			onShow(false);
		}

		if (fromAmount > 0) {
			curAmount = fromAmount;
			progress.fillAmount = curAmount;
		}

		this.fromAmount = fromAmount;
		if (this.fromAmount < 0) {
			this.fromAmount = progress.fillAmount;
			curAmount = progress.fillAmount;
		}

		this.targetAmount = targetAmount;
		
		isIntentToShow = false;

		// A delta of 0 or less keeps the previous step.
		if (delta > 0) {
			this.delta = delta;
		}
		mShowType = TYPE.DELTA;
		enabled = true;
	}

	public void setSprite (UISprite sprite) {
		this.progress = sprite;
	}

	void Update () {
		if (isIntentToShow) {
			// The target check runs before the step, so the end is detected one frame after the
			// amount gets there.
			if (curAmount < targetAmount) {
				switch (mShowType) {
				case TYPE.DELTA:
					// DELTA may pass targetAmount; the next frame snaps back to it.
					curAmount = curAmount + delta;
					break;
				case TYPE.TIME:
					mCurTime += Time.deltaTime;
					// Mathf.Lerp clamps its fraction to 0..1, so TIME mode never overshoots; e.g.
					// 0.5 to 1 over 2 s reads 0.75 after 1 s.
					curAmount = Mathf.Lerp(fromAmount, targetAmount, mCurTime / time);
					break;
				}
			} else {
				curAmount = targetAmount;
				if (onEndEvent != null) {
					onEndEvent(true);
				}
				enabled = false;
			}
		} else {
			if (curAmount > targetAmount) {
				switch (mShowType) {
				case TYPE.DELTA:
					curAmount = curAmount - delta;
					break;
				case TYPE.TIME:
					mCurTime += Time.deltaTime;
					// Here the lerp runs from fromAmount down to targetAmount, with the same
					// clamping.
					curAmount = Mathf.Lerp(fromAmount, targetAmount, mCurTime / time);
					break;
				}
			} else {
				curAmount = targetAmount;
				if (onEndEvent != null) {
					onEndEvent(false);
				}
				enabled = false;
			}
		}
		progress.fillAmount = curAmount;
	}

	public string TAG {
		get {
			return tag;
		}
		set {
			tag = value;
		}
	}
}
