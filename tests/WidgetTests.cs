/*
 * Unit tests drive NGUI widget animations frame by frame through the Scene helper and check the
 * values against hand-worked numbers, with each frame taken as 0.02 s. They cover an accelerating
 * alpha fade, a reverting fade, a flicker that counts its intros and outros through the callback,
 * a fill bar driven by time or by per-frame delta, and a text slide-in in DISTANCE and TIME modes.
 * Each test builds its component with Scene.make, configures its fields in the lambda, then calls
 * startIntro or a show or hide method before stepping frames.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static LTAnimation.AnimaStatus;

// The animations of NGUI widgets (alpha, fillAmount).
public class WidgetTests {
	[Fact]
	public void alphaFadesInAcceleratingAndBack() {
		LTAlphaAnima a = Scene.make<LTAlphaAnima>(f => {
			f.endAlpha = 1;
			f.startSpeed = 1;
			f.accelerate = 2;
		}, true);
		UIWidget widget = a.GetComponent<UIWidget>();
		a.startIntro();
		Assert.Equal(0, widget.alpha);
		Scene.frames(20, a);
		// each frame: speed += accelerate * dt, alpha += speed * dt
		Scene.near(0.02f * (20 + 0.04f * 210), widget.alpha);
		Scene.until(() => a.mStatus == SHOW, a);
		Assert.Equal(1, widget.alpha);
		a.startOutro();
		Scene.until(() => a.mStatus == HIDE, a);
		Assert.Equal(0, widget.alpha);
	}

	[Fact]
	public void alphaRevertKeepsBouncing() {
		LTAlphaAnima a = Scene.make<LTAlphaAnima>(f => {
			f.endAlpha = 1;
			f.startSpeed = 1;
			f.revert = true;
		}, true);
		a.startIntro();
		// 75 frames is 1.5 s at speed 1, so the fade has gone up and come back to about half. The
		// status stays INTRO because revert keeps it from settling.
		Scene.frames(75, a);
		Scene.near(0.5f, a.GetComponent<UIWidget>().alpha, 0.03f);
		Assert.Equal(INTRO, a.mStatus);
	}

	[Theory]
	[InlineData(false, 2, SHOW, 1)]
	[InlineData(true, 3, HIDE, 0)]
	public void flickerEndsAfterTimes(bool startAtIntro, int outros, LTAnimation.AnimaStatus status, float alpha) {
		LTFlickerAnima a = Scene.make<LTFlickerAnima>(f => {
			f.times = 3;
			f.startAtIntro = startAtIntro;
			f.endAlpha = 1;
			f.startSpeed = 5;
		}, true);
		List<bool> starts = new List<bool>();
		// Only the starts of phases are recorded; finish calls are skipped, so the list holds one
		// entry per intro or outro begun.
		a.callback += (target, intro, finish) => {
			if (!finish) {
				starts.Add(intro);
			}
		};
		a.startIntro();
		Scene.frames(200, a);
		// Every run has three intros. Starting with startAtIntro false ends on SHOW after two
		// outros, while true ends on HIDE after a third outro.
		Assert.Equal(3, starts.FindAll(intro => intro).Count);
		Assert.Equal(outros, starts.FindAll(intro => !intro).Count);
		Assert.Equal(status, a.mStatus);
		Assert.Equal(alpha, a.GetComponent<UIWidget>().alpha);
	}

	static LTPbBarSprite bar() {
		return Scene.make<LTPbBarSprite>(b => b.progress = b.GetComponent<UISprite>(), true);
	}

	static void finish(LTPbBarSprite b) {
		Scene.until(() => !b.enabled, b);
	}

	[Fact]
	public void barFillsByTimeAndEmptiesByDelta() {
		LTPbBarSprite b = bar();
		List<string> events = new List<string>();
		b.onStart += show => events.Add("start " + show);
		b.onEnd += show => events.Add("end " + show);
		b.showByTime(0.5f, 0);
		Scene.frames(10, b);
		// 10 frames are 0.2 s of the 0.5 s fill, so the bar is at 0.4.
		Scene.near(0.4f, b.progress.fillAmount);
		finish(b);
		Assert.Equal(1, b.progress.fillAmount);
		b.hideByDelta(0.25f, 1);
		Scene.frames(2, b);
		// The delta is per frame: two steps of 0.25 take the bar from 1 to 0.5.
		Assert.Equal(0.5f, b.progress.fillAmount);
		finish(b);
		Assert.Equal(0, b.progress.fillAmount);
		Assert.Equal(new[] { "start True", "end True", "start False", "end False" }, events);
	}

	// the last step ends on the target, not past it
	[Fact]
	public void barEndsOnTheTargetWhenAStepPassesIt() {
		LTPbBarSprite b = bar();
		// The steps run 0.3 and then 0.6, and the second is clamped to the 0.5 target; hiding
		// steps 0.7, 0.4, 0.1 and then clamps to 0.
		b.showByDelta(0.3f, 0, 0.5f);
		finish(b);
		Assert.Equal(0.5f, b.progress.fillAmount);
		b.hideByDelta(0.3f, 1, 0);
		finish(b);
		Assert.Equal(0, b.progress.fillAmount);
	}

	// with fromAmount < 0 the bar starts from the sprite's fill, without a jump
	[Fact]
	public void barStartsFromTheCurrentFill() {
		LTPbBarSprite b = bar();
		UISprite other = new GameObject("other").AddComponent<UISprite>();
		other.fillAmount = 0.6f;
		b.setSprite(other);
		b.hideByTime(0.5f, -1);
		Scene.frames(1, b);
		// One frame takes 0.02 / 0.5 of the way from 0.6 to 0, which leaves 0.576.
		Scene.near(0.6f * (1 - 0.02f / 0.5f), other.fillAmount);
		finish(b);
		Assert.Equal(0, other.fillAmount);
	}

	static LTTextSlideIn text(LTTextSlideIn.SLIDEMODE mode, float timeToStart = 0, bool startOnEnable = false, float startSpeed = 1) {
		return Scene.make<LTTextSlideIn>(t => {
			t.startPos = new Vector3(0, -100, 0);
			t.mSlideMode = mode;
			t.timeCount = 0.5f;
			t.startSpeed = startSpeed;
			t.maxSpeed = 1;
			t.timeToStart = timeToStart;
			t.startOnEnable = startOnEnable;
		}, true);
	}

	static void slide(LTTextSlideIn t, LTTextSlideIn.STATUS until) {
		Scene.until(() => t.mStatus == until, t);
	}

	[Fact]
	public void textSlidesInAndOutOverADistance() {
		LTTextSlideIn t = text(LTTextSlideIn.SLIDEMODE.DISTANCE);
		UIWidget widget = t.GetComponent<UIWidget>();
		Assert.False(t.enabled);
		t.startIntro();
		Scene.frames(10, t);
		// from rest over 100 in 0.5 s after startSpeed 1: dis = t + a t^2 / 2, a = 2 (100 - 0.5) / 0.25
		float dis = 0.2f + 398 * 0.04f;
		Scene.near(new Vector3(0, -100 + dis, 0), t.transform.localPosition, 0.01f);
		Scene.near(dis / 100, widget.alpha);
		slide(t, LTTextSlideIn.STATUS.Show);
		Assert.Equal(Vector3.zero, t.transform.localPosition);
		Assert.Equal(1, widget.alpha);
		Assert.False(t.enabled);
		t.startOutro();
		Scene.frames(10, t);
		// The outro mirrors the intro, covering the same distance in the same 10 frames.
		Scene.near(new Vector3(0, -dis, 0), t.transform.localPosition, 0.01f);
		slide(t, LTTextSlideIn.STATUS.Hide);
		Assert.Equal(new Vector3(0, -100, 0), t.transform.localPosition);
		Assert.Equal(0, widget.alpha);
	}

	// in TIME mode the outro slides back without a hold or a jump,
	// and the speed grows per second, from startSpeed 0 too
	[Fact]
	public void textSlidesInAndOutByTime() {
		LTTextSlideIn t = text(LTTextSlideIn.SLIDEMODE.TIME, startSpeed: 0);
		t.startIntro();
		Scene.frames(10, t);
		// speed 0 -> maxSpeed 1 in timeCount 0.5 s: 2 t, so the slide is at speed t / timeCount = 4 t^2
		Scene.near(new Vector3(0, -100 + 16, 0), t.transform.localPosition);
		// The 15 frames counted here plus the 10 already run make 25 frames, which is the 0.5 s at
		// which 4 t^2 reaches 1.
		Assert.Equal(15, Scene.until(() => t.mStatus == LTTextSlideIn.STATUS.Show, t));
		t.startOutro();
		Scene.frames(10, t);
		Scene.near(new Vector3(0, -16, 0), t.transform.localPosition);
		// Alpha follows the slide, so it is 1 - 0.16 after the outro's first 10 frames.
		Scene.near(0.84f, t.GetComponent<UIWidget>().alpha);
		slide(t, LTTextSlideIn.STATUS.Hide);
		Assert.Equal(new Vector3(0, -100, 0), t.transform.localPosition);
	}

	[Fact]
	public void textStartsOnEnableAfterTimeToStartAndResets() {
		LTTextSlideIn t = text(LTTextSlideIn.SLIDEMODE.TIME, 0.1f, true);
		Assert.Equal(LTTextSlideIn.STATUS.Intro, t.mStatus);
		// 5 frames are the 0.1 s timeToStart, so the text has not moved yet.
		Scene.frames(5, t);
		Assert.Equal(new Vector3(0, -100, 0), t.transform.localPosition);
		Assert.InRange(Scene.until(() => t.mStatus == LTTextSlideIn.STATUS.Show, t), 25, 27);
		Assert.False(t.enabled);
		// Re-enabling restarts the text at startPos in Intro. Four frames fall within timeToStart,
		// so it is still at startPos.
		t.enabled = true;
		Scene.frames(4, t);
		Assert.Equal(new Vector3(0, -100, 0), t.transform.localPosition);
		Assert.Equal(LTTextSlideIn.STATUS.Intro, t.mStatus);
	}
}
