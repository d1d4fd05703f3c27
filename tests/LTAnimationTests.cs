/*
 * Checks the status machine that every LTAnimation shares, through LTSlideAnima built by slide,
 * and LTAnimaGroup steering two of them. Each test records callback and onTimeReach through log as
 * short strings, sends 0.02 s frames through Scene, and asserts statuses, positions and the order
 * of the strings. The expected lists therefore fix both which events fire and in what order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static LTAnimation.AnimaStatus;

// The base rules of LTAnimation (through LTSlideAnima), and LTAnimaGroup.
public class LTAnimationTests {
	// slides (0,0,0) -> (100,0,0), 10 a frame: 10 frames
	static LTSlideAnima slide(Action<LTSlideAnima> fields = null, bool activate = true) {
		// The defaults are set before fields runs, so a test can override them, as slow does with
		// startSpeed 5; activate decides whether the GameObject ends up active.
		return Scene.make<LTSlideAnima>(s => {
			s.endPos = new Vector3(100, 0, 0);
			s.startSpeed = 10;
			if (fields != null) {
				fields(s);
			}
		}, false, activate);
	}

	static List<string> log(LTAnimation anima) {
		List<string> events = new List<string>();
		anima.callback += (target, intro, finish) => events.Add((intro ? "intro" : "outro") + (finish ? " end" : " start"));
		anima.onTimeReach += (target, show) => events.Add("time " + show);
		return events;
	}

	[Fact]
	public void introAndOutroMoveTheStatusAndFireTheCallback() {
		LTSlideAnima a = slide();
		List<string> events = log(a);
		a.startIntro();
		Assert.Equal(INTRO, a.mStatus);
		Assert.Equal(10, Scene.until(() => a.mStatus == SHOW, a));
		Scene.near(new Vector3(100, 0, 0), a.transform.localPosition);
		// The frame after SHOW is where the slide switches itself off: enabled is false from then
		// on.
		Scene.frames(1, a);
		Assert.False(a.enabled);
		a.startOutro();
		Assert.Equal(OUTRO, a.mStatus);
		Scene.until(() => a.mStatus == HIDE, a);
		Scene.frames(1, a);
		Scene.near(Vector3.zero, a.transform.localPosition);
		Assert.Equal(new[] { "intro start", "intro end", "outro start", "outro end" }, events);
		a.startIntro();
		// stop() on a running intro jumps straight to SHOW without any frame.
		a.stop();
		Assert.Equal(SHOW, a.mStatus);
	}

	[Fact]
	public void timeToShowDelaysTheUpdatesUntilResetAgain() {
		// 0.1 s is 5 frames of 0.02 s, so 4 frames leave the slide at zero and the whole intro
		// takes 5 + 10 frames, with 16 allowed for float rounding of the delay; the delay applies
		// again after reset().
		LTSlideAnima a = slide(s => s.timeToShow = 0.1f);
		List<string> events = log(a);
		a.startIntro();
		Scene.frames(4, a);
		Assert.Equal(Vector3.zero, a.transform.localPosition);
		Assert.InRange(4 + Scene.until(() => a.mStatus == SHOW, a), 15, 16);
		Assert.Equal(new[] { "intro start", "time True" }, events);
		a.reset();
		a.startIntro();
		Scene.frames(4, a);
		Assert.Equal(Vector3.zero, a.transform.localPosition);
	}

	[Fact]
	public void timerToEndHoldsShowThenStartsTheOutro() {
		// 0.2 s is 10 frames of holding SHOW, and the test allows 11 or 12 before OUTRO; 'time
		// False' is expected ahead of 'intro end'.
		LTSlideAnima a = slide(s => s.timerToEnd = 0.2f);
		List<string> events = log(a);
		Scene.intro(a);
		Assert.InRange(Scene.until(() => a.mStatus == OUTRO, a), 11, 12);
		Scene.until(() => a.mStatus == HIDE, a);
		Scene.frames(1, a);
		Scene.near(Vector3.zero, a.transform.localPosition);
		Assert.Equal(new[] { "intro start", "time False", "intro end", "outro start", "outro end" }, events);
	}

	[Fact]
	public void startOnEnableAndStartOnDisable() {
		// make activates the object, so startOnEnable alone puts it in INTRO; with startOnDisable,
		// setting enabled to false starts the outro and leaves the component enabled.
		LTSlideAnima a = slide(s => {
			s.startOnEnable = true;
			s.startOnDisable = true;
			s.disableAfterOutro = false;
		});
		Assert.Equal(INTRO, a.mStatus);
		Scene.until(() => a.mStatus == SHOW, a);
		Scene.frames(1, a);
		a.enabled = false;
		Assert.Equal(OUTRO, a.mStatus);
		Assert.True(a.enabled);
		Scene.until(() => a.mStatus == HIDE, a);
		Scene.near(Vector3.zero, a.transform.localPosition);
	}

	/// <summary>
	/// The extra frame after each finish is where the after-intro and after-outro actions show up
	/// in enabled and activeSelf.
	/// </summary>
	static LTSlideAnima finish(Action<LTSlideAnima> fields, bool outro) {
		LTSlideAnima a = slide(fields);
		Scene.intro(a);
		Scene.frames(1, a);
		if (outro) {
			Scene.outro(a);
			Scene.frames(1, a);
		}
		return a;
	}

	[Fact]
	public void whatHappensAfterTheIntroAndTheOutro() {
		Assert.False(finish(s => s.hideAfterIntro = true, false).gameObject.activeSelf);
		LTSlideAnima disabled = finish(s => {
			s.disableAfterIntro = true;
			s.disableAfterOutro = false;
		}, false);
		Assert.False(disabled.enabled);
		Assert.True(disabled.gameObject.activeSelf);
		Assert.True(finish(s => s.disableAfterOutro = false, true).enabled);
		LTSlideAnima hidden = finish(s => s.hideAfterFinish = true, true);
		Assert.False(hidden.gameObject.activeSelf);
		Assert.False(finish(null, true).enabled);
	}

	[Fact]
	public void removeAnimaAfterFinishedTakesTheComponentOff() {
		// The component is off its GameObject by the frame that reaches SHOW, so 'intro end' never
		// reaches the log, and the later frames send it nothing.
		LTSlideAnima a = slide(s => s.removeAnimaAfterFinished = true);
		List<string> events = log(a);
		Scene.intro(a);
		Assert.Null(a.gameObject.GetComponent<LTSlideAnima>());
		Scene.frames(3, a);
		Assert.Equal(new[] { "intro start" }, events);
	}

	[Fact]
	public void groupDrivesItsAnimationsAndFollowsTheirStatus() {
		LTSlideAnima fast = slide(), slow = slide(s => s.startSpeed = 5);
		LTAnimaGroup group = Scene.make<LTAnimaGroup>(g => g.animations.AddRange(new LTAnimation[] { fast, slow }));
		List<string> events = new List<string>();
		// Each entry is the group's status and show, then the other four handler values run
		// together; in the expected strings they go from 0002 to 0020 as both slides pass from
		// hidden to shown.
		group.onGroupEvent += (now, show, intro, outro, shown, hidden) => events.Add($"{group.mStatus} {show} {intro}{outro}{shown}{hidden}");
		group.startIntro();
		Scene.until(() => slow.mStatus == SHOW, group, fast, slow);
		Scene.frames(1, group, fast, slow);
		Assert.Equal(new[] { "HIDE True 0002", "INTRO True 1001", "INTRO True 1010", "SHOW True 0020" }, events);
		group.startOutro();
		Assert.Equal(OUTRO, fast.mStatus);
		Scene.until(() => slow.mStatus == HIDE, group, fast, slow);
		Scene.frames(1, group, fast, slow);
		Assert.Equal("HIDE False 0002", events[events.Count - 1]);
		Scene.near(Vector3.zero, slow.transform.localPosition);
		group.startIntro();
		group.stop();
		Assert.Equal(new[] { SHOW, SHOW }, new[] { fast.mStatus, slow.mStatus });
	}

	[Theory]
	[InlineData(false, INTRO)]
	[InlineData(true, HIDE)]
	public void startBaseOnGroupTakesStartOnEnableFromItsAnimations(bool baseOnGroup, LTAnimation.AnimaStatus status) {
		// The child is made inactive and activated only once the group holds it; with
		// startBaseOnGroup its own startOnEnable has no effect and it stays HIDE.
		LTSlideAnima child = slide(s => s.startOnEnable = true, false);
		LTAnimaGroup group = Scene.make<LTAnimaGroup>(g => {
			g.animations.Add(child);
			g.startBaseOnGroup = baseOnGroup;
		});
		child.gameObject.SetActive(true);
		Assert.Equal(status, child.mStatus);
		// with no onGroupEvent handler the group's status still follows its finished animation
		Scene.frames(12, child);
		Assert.Equal(child.mStatus, group.mStatus);
	}
}
