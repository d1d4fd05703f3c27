/*
 * Tests each moving, turning and scaling LTAnimation subclass by its effect on the transform. Each
 * test builds the component with Scene.make and inspector-style fields, sends 0.02 s frames
 * through Scene, and checks positions, euler angles and scales at chosen frames against values
 * worked out from the fields. Tolerances or ranges are used where float steps make a value or a
 * frame count inexact. Angles that end below zero are read through Scene.angle, so they compare as
 * negatives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static LTAnimation.AnimaStatus;

// The animations that move, turn and scale the transform.
public class MotionTests {
	static readonly Vector3 right100 = new Vector3(100, 0, 0);

	// at a constant speed the angle lands on rotateAngle exactly and still gives the end event;
	// a frame past both angles gives 1, then 2, and ends on the end angle
	[Theory]
	[InlineData(0, 1000)]
	[InlineData(100, 0)]
	[InlineData(10000, 0)]
	public void cardFlipsWithHalfAndEndEvents(float startSpeed, float accelerate) {
		CardAnima a = Scene.make<CardAnima>(c => {
			c.rotateAngle = 180;
			c.startSpeed = startSpeed;
			c.accelerate = accelerate;
		});
		List<int> halves = new List<int>();
		a.SetHalfEvent(halves.Add);
		Scene.intro(a);
		Assert.Equal(new[] { 1, 2 }, halves);
		Scene.near(180, a.transform.localEulerAngles.z);
	}

	// an outro after the intro turns from 0 the other way, at the speed the intro ended with,
	// and ends on -rotateAngle; the card passes -half on the way
	[Fact]
	public void cardAndRotateOutrosEndOnTheNegativeAngle() {
		CardAnima card = Scene.make<CardAnima>(c => {
			c.rotateAngle = 90;
			c.startSpeed = 100;
		});
		LTRotateAnima rotate = Scene.make<LTRotateAnima>(r => {
			r.rotateAngle = 90;
			r.startSpeed = 100;
		});
		List<int> halves = new List<int>();
		card.SetHalfEvent(halves.Add);
		// The outro leaves 270 in localEulerAngles, which Scene.angle reads as -90; halves gets
		// four numbers from the card alone, 1 and 2 for its intro and again for its outro.
		foreach (LTAnimation a in new LTAnimation[] { card, rotate }) {
			Scene.intro(a);
			Scene.outro(a);
			Scene.near(-90, Scene.angle(a.transform.localEulerAngles.z));
		}
		Assert.Equal(new[] { 1, 2, 1, 2 }, halves);
	}

	[Fact]
	public void popUpScalesWhileMovingAndBack() {
		LTPopUpAnimation a = Scene.make<LTPopUpAnimation>();
		a.startIntro();
		Scene.near(new Vector3(0, -350, 0), a.transform.localPosition);
		Scene.frames(5, a);
		Assert.InRange(a.transform.localScale.x, 0.1f, 0.9f);
		// Position follows scale linearly: at scale 0.4, for example, y must be -350 × 0.6 = -210.
		Scene.near(-350 * (1 - a.transform.localScale.x), a.transform.localPosition.y, 0.01f);
		int introFrames = 5 + Scene.until(() => a.mStatus == SHOW, a);
		Scene.near(Vector3.one, a.transform.localScale);
		Scene.near(Vector3.zero, a.transform.localPosition);
		// With outroSpeedAtEnd left at its default the outro is quicker than the intro; the next
		// test turns it off and gets equal counts.
		Assert.True(Scene.outro(a) < introFrames);
		Scene.near(Vector3.zero, a.transform.localScale);
		Scene.near(new Vector3(0, -350, 0), a.transform.localPosition);
	}

	[Fact]
	public void popUpUseTargetStartsAtTheTarget() {
		GameObject mark = new GameObject("mark");
		mark.transform.localPosition = new Vector3(100, 50, 0);
		// the target's scale does not move the point the pop-up starts from
		mark.transform.localScale = new Vector3(2, 2, 1);
		LTPopUpAnimation a = Scene.make<LTPopUpAnimation>(p => {
			p.useTarget = true;
			p.mTarget = mark.transform;
			p.outroSpeedAtEnd = false;
		});
		a.startIntro();
		Scene.near(mark.transform.localPosition, a.transform.localPosition);
		int introFrames = Scene.until(() => a.mStatus == SHOW, a);
		// With outroSpeedAtEnd off, the outro takes exactly as many frames as the intro and ends
		// back on the mark.
		Assert.Equal(introFrames, Scene.outro(a));
		Scene.near(mark.transform.localPosition, a.transform.localPosition);
	}

	[Fact]
	public void rotateAcceleratesToTheAngle() {
		LTRotateAnima a = Scene.make<LTRotateAnima>(r => {
			r.rotateAngle = 90;
			r.accelerate = 1000;
		});
		a.startIntro();
		Scene.frames(5, a);
		// Speed grows by 1000 × 0.02 before each step, so frame n turns 0.02 × 0.02 × 1000 × n =
		// 0.4n degrees: 0.4 + 0.8 + 1.2 + 1.6 + 2.0 = 6 degrees after 5 frames.
		Scene.near(0.02f * 0.02f * 1000 * (1 + 2 + 3 + 4 + 5), a.transform.localEulerAngles.z);
		Scene.until(() => a.mStatus == SHOW, a);
		Scene.near(90, a.transform.localEulerAngles.z);
	}

	[Fact]
	public void rotateGUISpinsAndStopsAtAngles() {
		LTRotateGUI g = Scene.make<LTRotateGUI>();
		Scene.frames(10, g);
		// By default it turns 2 degrees a frame, so 10 frames give 20.
		Scene.near(20, g.transform.localEulerAngles.z);
		g.RotateTo(90);
		Scene.frames(60, g);
		Scene.near(90, g.transform.localEulerAngles.z);
		// The expected return is 390, which is 30 plus one full turn; 90 frames later it is still
		// moving, and within 20 more it has stopped on 30.
		Assert.Equal(390, g.RotateToAtLeastRound(30, 200));
		Scene.frames(90, g);
		Assert.NotEqual(0, g.Speed);
		Scene.frames(20, g);
		Assert.Equal(0, g.Speed);
		Scene.near(30, g.transform.localEulerAngles.z);
		g.RotateFree();
		Scene.frames(2, g);
		float z = g.transform.localEulerAngles.z;
		Scene.frames(1, g);
		Scene.near(z + 2, g.transform.localEulerAngles.z);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void rotateRevertSwingsBetweenTheAngles(bool loop) {
		LTRotateRevertAnima a = Scene.make<LTRotateRevertAnima>(r => {
			// With accelerate 0 and startSpeed 100 it turns 2 degrees a frame; over 100 frames
			// mCurAngle peaks at exactly 20, and the transform's z, read as -180..180, matches it.
			r.accelerate = 0;
			r.startSpeed = 100;
			r.loop = loop;
		});
		a.startIntro();
		float max = 0;
		for (int i = 0; i < 100; ++i) {
			Scene.frames(1, a);
			max = Math.Max(max, a.mCurAngle);
		}
		Assert.Equal(20, max);
		Scene.near(a.mCurAngle, Scene.angle(a.transform.localEulerAngles.z));
		// With loop it keeps swinging inside ±20 and never reaches HIDE; without loop it goes past
		// -20 and ends as HIDE.
		if (loop) {
			Assert.InRange(a.mCurAngle, -20, 20);
			Assert.NotEqual(HIDE, a.mStatus);
		} else {
			Assert.True(a.mCurAngle < -20);
			Assert.Equal(HIDE, a.mStatus);
		}
	}

	[Fact]
	public void roundCirclesWithTheRadiusGrowingThenShrinking() {
		LTRoundAnima a = Scene.make<LTRoundAnima>(r => {
			r.origon = new Vector2(10, 20);
			r.radio = 100;
			r.minRadio = 50;
			r.angleCount = 90;
			r.rotateSpeed = 90;
		});
		a.startIntro();
		Scene.near(new Vector3(110, 20, 0), a.transform.localPosition);
		Scene.until(() => a.mStatus == SHOW, a);
		// After a quarter turn (angleCount 90), x is back on origon's 10 and y is about 200 below
		// 20, so the radius has grown to about 200; the outro then ends at origon plus minRadio,
		// (60, 20).
		Scene.near(10, a.transform.localPosition.x, 0.01f);
		Assert.InRange(20 - a.transform.localPosition.y, 199.9f, 202.1f);
		Scene.outro(a);
		Scene.near(new Vector3(60, 20, 0), a.transform.localPosition);
	}

	[Fact]
	public void roundTakesItsCircleFromTagsAndStopsOnTheRadius() {
		GameObject tag1 = new GameObject("tag1"), tag2 = new GameObject("tag2");
		tag2.transform.localPosition = new Vector3(200, 0, 0);
		// tag1 at the origin and tag2 at (200, 0) put the centre at (100, 0) and the start on
		// tag2; stopBaseOnRadio ends the intro once the radius reaches maxRadio 120, after 10 or
		// 11 frames.
		LTRoundAnima a = Scene.make<LTRoundAnima>(r => {
			r.useTag = true;
			r.tag1 = tag1;
			r.tag2 = tag2;
			r.maxRadio = 120;
			r.stopBaseOnRadio = true;
			r.isClockwise = false;
			r.yRate = 0.5f;
		});
		a.startIntro();
		Scene.near(new Vector3(200, 0, 0), a.transform.localPosition);
		Assert.InRange(Scene.until(() => a.mStatus == SHOW, a), 10, 11);
		Vector3 p = a.transform.localPosition;
		float turned = MathF.Acos((p.x - 100) / 120);
		Assert.InRange(turned, 0.3f, 0.4f);
		// The end point lies on an ellipse with x radius 120 and y radius 60 (yRate 0.5), turned
		// 0.3 to 0.4 rad towards +y because isClockwise is false.
		Scene.near(60 * MathF.Sin(turned), p.y, 0.01f);
	}

	[Fact]
	public void scaleSpeedsUpEachFrameAndBack() {
		LTScaleAnima a = Scene.make<LTScaleAnima>();
		a.init(Vector3.zero, new Vector3(2, 2, 2), 0.1f, 0.5f);
		a.startIntro();
		Scene.frames(1, a);
		// The first frame moves 0.15 from zero along the diagonal to (2, 2, 2), so each axis gets
		// 0.15/√3; 0.15 = 0.1 × (1 + 0.5), the same rule the slide test shows with 5 × (1 + 0.1) =
		// 5.5.
		Scene.near(0.15f / MathF.Sqrt(3), a.transform.localScale.x);
		Scene.until(() => a.mStatus == SHOW, a);
		Scene.near(new Vector3(2, 2, 2), a.transform.localScale);
		Scene.outro(a);
		Scene.near(Vector3.zero, a.transform.localScale);
	}

	/// <summary>
	/// Records the largest scale.x seen frame by frame until the status is reached; the final scale
	/// is left for the caller to check.
	/// </summary>
	static float peak(LTAnimation a, LTAnimation.AnimaStatus until) {
		float max = 0;
		while (a.mStatus != until) {
			Scene.frames(1, a);
			max = Math.Max(max, a.transform.localScale.x);
		}
		return max;
	}

	[Fact]
	public void scaleBoundOutroBouncesThenShrinks() {
		LTScaleBoundAnima a = Scene.make<LTScaleBoundAnima>(s => s.endScale = Vector3.one);
		Scene.intro(a);
		a.startOutro();
		// The outro first swells to 1.2 × endScale, then shrinks to zero.
		Scene.near(1.2f, peak(a, HIDE));
		Scene.near(Vector3.zero, a.transform.localScale);
	}

	// the intro ends on endScale, not on the bounce at 1.1
	[Fact]
	public void scaleBoundIntroEndsAtEndScaleAfterItsBounce() {
		LTScaleBoundAnima a = Scene.make<LTScaleBoundAnima>(s => s.endScale = Vector3.one);
		a.startIntro();
		Scene.near(1.1f, peak(a, SHOW));
		Scene.near(Vector3.one, a.transform.localScale);
	}

	[Fact]
	public void shakeSwingsPausesAndStopsAtTheOutroAngle() {
		LTShakeAnima a = Scene.make<LTShakeAnima>(s => {
			s.startSpeed = 100;
			s.timeBetween = 0.1f;
			s.timeBeteenTimes = 1;
			s.angleAfterOutro = 5;
		});
		a.startIntro(false);
		List<float> angles = new List<float>();
		for (int i = 0; i < 80; ++i) {
			Scene.frames(1, a);
			angles.Add(MathF.Round(Scene.angle(a.transform.localEulerAngles.y)));
		}
		// 2 degrees a frame; at maxAngle it rests at 0 for timeBetween (5 frames), at minAngle it swings on
		string swing = string.Join(" ", angles);
		Assert.StartsWith("2 4 6 8 10 12 14 16 18 20 20 0 0 0 0 0 18", swing);
		Assert.Contains("-18 -20 -20 -18", swing);
		// Three pieces from Split mean the rest at 20, followed by the swing back from 18, happens
		// exactly twice in the 80 frames.
		Assert.Equal(3, swing.Split("20 20 0 0 0 0 0 18").Length);
		a.startOutro();
		Scene.frames(3, a);
		// With angleAfterOutro 5, the outro settles the y angle at 5 within 3 frames.
		Scene.near(5, a.transform.localEulerAngles.y);
	}

	[Fact]
	public void slideSpeedsUpEachFrameAndBack() {
		LTSlideAnima a = Scene.make<LTSlideAnima>();
		a.init(Vector3.zero, new Vector3(0, 100, 0), 5, 0.1f);
		a.startIntro();
		Scene.frames(1, a);
		Scene.near(5.5f, a.transform.localPosition.y);
		Scene.until(() => a.mStatus == SHOW, a);
		Scene.near(new Vector3(0, 100, 0), a.transform.localPosition);
		Scene.outro(a);
		Scene.near(Vector3.zero, a.transform.localPosition);
	}

	[Fact]
	public void slide2AcceleratesPerSecondKeepingYOnHorizon() {
		LTSlideAnima2 a = Scene.make<LTSlideAnima2>(s => {
			s.endPos = right100;
			s.startSpeed = 50;
			s.accelerate = 100;
			s.horizon = true;
		});
		a.transform.localPosition = new Vector3(0, 30, 0);
		a.startIntro();
		Scene.frames(1, a);
		// Speed rises by 100 × 0.02 before the step, so x moves (50 + 2) × 0.02 = 1.04, while y
		// keeps the 30 set by hand although endPos has y 0.
		Scene.near(new Vector3(0.02f * 52, 30, 0), a.transform.localPosition);
		Scene.until(() => a.mStatus == SHOW, a);
		Scene.near(new Vector3(100, 30, 0), a.transform.localPosition);
	}

	[Fact]
	public void slideBoundBouncesBackAtTheEnd() {
		LTSlideBoundAnima a = Scene.make<LTSlideBoundAnima>(s => {
			s.endPos = right100;
			s.startSpeed = 500;
			s.accelerate = 5000;
			s.boundIntro = true;
		});
		a.startIntro();
		// The test needs x to land exactly on 100 before the bounce takes it back below 100, with
		// the status still INTRO.
		Scene.until(() => a.transform.localPosition.x == 100, a);
		Scene.frames(1, a);
		Assert.True(a.transform.localPosition.x < 100);
		Assert.Equal(INTRO, a.mStatus);
		Scene.until(() => a.mStatus == SHOW, a);
		Scene.near(right100, a.transform.localPosition);
	}

	// with startOnEnable, startOutro() stays an outro
	[Fact]
	public void slideBoundOutroStaysAnOutroWithStartOnEnable() {
		LTSlideBoundAnima a = Scene.make<LTSlideBoundAnima>(s => {
			s.endPos = right100;
			s.startSpeed = 500;
			s.accelerate = 5000;
			s.startOnEnable = true;
		});
		// startOnEnable started the intro when make activated the object; the later startOutro
		// must still run the slide back to zero.
		Scene.until(() => a.mStatus == SHOW, a);
		Scene.frames(1, a);
		Scene.outro(a);
		Scene.near(Vector3.zero, a.transform.localPosition);
	}

	static T slideScale<T>(Action<T> fields) where T : LTSlideScaleAnima, new() {
		return Scene.make<T>(s => {
			s.endPos = right100;
			s.startSpeed = 100;
			s.endScale = new Vector3(2, 2, 2);
			fields(s);
		});
	}

	[Fact]
	public void slideScaleScalesWithTheSlide() {
		LTSlideScaleAnima a = slideScale<LTSlideScaleAnima>(s => { });
		a.startIntro();
		Scene.frames(24, a);
		// The scale in frame 25 uses the position after frame 24: scale = 1 + (x / 100)², so x =
		// 50 would give 1.25.
		float rate = MathF.Pow(a.transform.localPosition.x / 100, 2);
		Scene.frames(1, a);
		Scene.near(1 + rate, a.transform.localScale.x);
		Scene.until(() => a.mStatus == SHOW, a);
		Scene.near(new Vector3(2, 2, 2), a.transform.localScale);
	}

	[Fact]
	public void slideScaleRevertProgressScalesThereAndBack() {
		LTSlideScaleAnima a = slideScale<LTSlideScaleAnima>(s => s.revertProgress = 0.5f);
		a.startIntro();
		// With revertProgress 0.5, the scale climbs to about 2 and comes back to 1 by SHOW, while
		// the slide still ends on right100.
		Scene.near(2, peak(a, SHOW), 0.05f);
		Scene.near(Vector3.one, a.transform.localScale);
		Scene.near(right100, a.transform.localPosition);
	}

	[Fact]
	public void slideScaleRotTurnsWithTheSlide() {
		LTSlideScaleRotAnima a = slideScale<LTSlideScaleRotAnima>(s => s.rotaTotal = 90);
		a.startIntro();
		Scene.frames(24, a);
		float rate = MathF.Pow(a.transform.localPosition.x / 100, 2);
		Scene.frames(1, a);
		// The y angle follows the same one-frame-late rate as 90 × rate, yet at SHOW all euler
		// angles are back at zero.
		Scene.near(90 * rate, a.transform.localEulerAngles.y);
		Scene.near(1 + rate, a.transform.localScale.x);
		Scene.until(() => a.mStatus == SHOW, a);
		Scene.near(Vector3.zero, a.transform.localEulerAngles);
		Scene.near(right100, a.transform.localPosition);
	}

	[Fact]
	public void starScalesWithSpeedAndAccelerate() {
		LTStarAnima a = Scene.make<LTStarAnima>(s => {
			s.startScale = Vector3.zero;
			s.startSpeed = 1;
			s.accelerate = 3;
		});
		a.startIntro();
		Scene.frames(1, a);
		// Speed grows to 1 + 3 × 0.02 = 1.06 before the first step, which moves 1.06 × 0.02 along
		// the diagonal from zero, so each axis gets that amount over √3.
		Scene.near(1.06f * 0.02f / MathF.Sqrt(3), a.transform.localScale.x, 1e-5f);
		Scene.until(() => a.mStatus == SHOW, a);
		Scene.near(Vector3.one, a.transform.localScale);
	}
}
