/*
 * Drives a list of child animations as one unit: intro, outro, stop and reset are forwarded to
 * every child, and each child's start and finish callbacks make the group recount the children's
 * states. The group's own mStatus is derived from those counts. The counts and the last requested
 * direction are passed to onGroupEvent listeners, so a caller can tell, for example, when every
 * child has reached HIDE.
 */
using UnityEngine;
using System.Collections.Generic;

public delegate void OnAnimaGroupEvent(LTAnimation now, 
                                       bool intentToShow, 
                                       int introCount, 
                                       int outroCount,
                                       int showCount, 
                                       int hideCount);
public class LTAnimaGroup : LTAnimation {
	
	/// <summary>
	/// if true, the handle's AnimaStatus will change to Base on group's.
	/// </summary>
	public bool startBaseOnGroup = false;
	private bool intentToShow = false;
	public List<LTAnimation> animations = new List<LTAnimation> ();
	/// <summary>
	/// Scratch field, shared as the loop variable by the methods below.
	/// </summary>
	private LTAnimation item;

	private int excuteCount = 0;
	private OnAnimaGroupEvent groupEventCallback;
	public event OnAnimaGroupEvent onGroupEvent {
		add {
			groupEventCallback += value;
		}
		remove {
			groupEventCallback -= value;
		}
	}

	void Awake () {
		int count = animations.Count;
		for (int i = 0; i < count; ++ i) {
			item = animations[i];
			item.callback += onAnima;
			// start all animation with group..
			if (startBaseOnGroup) {
				item.startOnEnable = false;
				item.startOnDisable = false;
				item.disableAfterOutro = true;

			}
		}
	}

	private void Destroy () {
		for (int i = 0, count = animations.Count; i < count; ++ i) {
			item = animations[i];
			item.callback -= onAnima;
		}
	}

	public override void startIntro(bool force = false) {
		// Runs the base intro on the group itself, which enables it and fires its own callback,
		// without forcing; force is passed only to the children.
		base.startIntro (false);
		int count = animations.Count;
		intentToShow = true;
		for (int i = 0; i < count; ++ i) {
			item = animations[i];
			item.startIntro (force);
		}
	}
	public override void startOutro() {
		base.startOutro ();
		int count = animations.Count;
		intentToShow = false;
		for (int i = 0; i < count; ++ i) {
			item = animations[i];
			item.startOutro();
		}
	}

	protected override void onAnimaStart ()
	{
		base.onAnimaStart ();
	}

	public override void stop ()
	{
		base.stop ();


		for (int i = 0, count = animations.Count; i < count; ++ i) {
			item = animations[i];
			item.stop ();
		}
	}

	public override void reset ()
	{
		base.reset ();
		for (int i = 0, count = animations.Count; i < count; ++ i) {
			item = animations[i];
			item.reset ();
		}
	}
	
	protected override void onUpdate (float deltaTime)
	{

	}

	public override LTAnimation.AnimaType getAnimaType ()
	{
		return AnimaType.POSITION;
	}

	/// <summary>
	/// Called from each child's callback. A child fires it at the top of startIntro/startOutro,
	/// before it changes its own mStatus, so on a start the counts still show that child's previous
	/// state.
	/// </summary>
	public void onAnima(LTAnimation target, bool intro, bool finish) {
		int count = animations.Count;
		int introCount = 0;
		int outroCount = 0;
		int showCount = 0;
		int hideCount = 0;
		for (int i = 0; i < count; ++ i) {
			item = animations [i];
			switch (item.mStatus) {
			case LTAnimation.AnimaStatus.HIDE:
				++ hideCount;
				break;
			case LTAnimation.AnimaStatus.INTRO:
				++ introCount;
				break;
			case LTAnimation.AnimaStatus.OUTRO:
				++ outroCount;
				break;
			case LTAnimation.AnimaStatus.SHOW:
				++ showCount;
				break;
			}
		}
		// Priority is INTRO > OUTRO > SHOW > HIDE; e.g. 2 SHOW and 1 OUTRO gives OUTRO, and an
		// empty list gives HIDE.
		if (introCount > 0) {
			mStatus = LTAnimation.AnimaStatus.INTRO;
		} else if (outroCount > 0) {
			mStatus = LTAnimation.AnimaStatus.OUTRO;
		} else if (showCount > 0) {
			mStatus = LTAnimation.AnimaStatus.SHOW;
		} else {
			mStatus = LTAnimation.AnimaStatus.HIDE;
		}
		if (groupEventCallback != null) {
			groupEventCallback (this, intentToShow, introCount, outroCount, showCount, hideCount);
		}
	}


}

[System.Serializable]
public class AnimaItem {
	public LTAnimation anima;
	public float timerToShow;
	public float timerToEnd;
	public bool useGroupStatus;
}
