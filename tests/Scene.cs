using System;
using UnityEngine;
using Xunit;

// Time.deltaTime is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Does the engine's part for the tests: sets components up as a scene does and sends the frames.
static class Scene {
	// inactive GameObject, AddComponent (a UISprite first if asked), the inspector's fields, then activated
	public static T make<T>(Action<T> fields = null, bool sprite = false, bool activate = true) where T : Component, new() {
		GameObject go = new GameObject(typeof(T).Name);
		// Inactive first, so Awake and OnEnable wait until the fields are set and the object is
		// activated below.
		go.SetActive(false);
		if (sprite) {
			// Added before T, so it is already on the GameObject when T wakes.
			go.AddComponent<UISprite>();
		}
		T component = go.AddComponent<T>();
		if (fields != null) {
			fields(component);
		}
		go.SetActive(activate);
		return component;
	}

	public static void frames(int count, params Component[] components) {
		for (int i = 0; i < count; ++i) {
			// Every frame is 0.02 s, 50 a second; all the frame counts in the tests assume this.
			Frames.Step(0.02f, Array.ConvertAll(components, c => c.gameObject));
		}
	}

	// sends frames until done holds; returns how many it took
	public static int until(Func<bool> done, params Component[] components) {
		int count = 0;
		for (; !done(); ++count) {
			// 2000 frames is 40 s; beyond that the test fails rather than looping forever.
			Assert.True(count < 2000, "never finished");
			frames(1, components);
		}
		return count;
	}

	public static int intro(LTAnimation a) {
		a.startIntro();
		return until(() => a.mStatus == LTAnimation.AnimaStatus.SHOW, a);
	}

	public static int outro(LTAnimation a) {
		a.startOutro();
		return until(() => a.mStatus == LTAnimation.AnimaStatus.HIDE, a);
	}

	public static void near(float expected, float actual, float tolerance = 1e-3f) {
		Assert.InRange(actual, expected - tolerance, expected + tolerance);
	}

	public static void near(Vector3 expected, Vector3 actual, float tolerance = 1e-3f) {
		near(expected.x, actual.x, tolerance);
		near(expected.y, actual.y, tolerance);
		near(expected.z, actual.z, tolerance);
	}

	// an euler angle as -180..180
	public static float angle(float degrees) {
		return degrees > 180 ? degrees - 360 : degrees;
	}
}
