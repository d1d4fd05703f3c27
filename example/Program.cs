// Does Unity's part for the components in src/, on the stand-ins in stubs/: builds GameObjects as a
// scene would, starts the components through their public calls and sends the frames. Every value it
// prints comes from the components.
using System;
using UnityEngine;

static class Program {
	static GameObject panel = new GameObject("panel"), bar = new GameObject("bar"), title = new GameObject("title");
	static LTAnimaGroup group;
	static LTPbBarSprite progress;
	static LTTextSlideIn text;

	static T add<T>(GameObject go, Action<T> fields = null) where T : Component, new() {
		T component = go.AddComponent<T>();
		if (fields != null) {
			fields(component);
		}
		return component;
	}

	static void Main() {
		// The scene: each GameObject inactive while its components are added and the inspector's fields set.
		foreach (GameObject go in new[] { panel, bar, title }) {
			go.SetActive(false);
		}
		UIWidget panelWidget = add<UIWidget>(panel);
		LTSlideAnima slide = add<LTSlideAnima>(panel, s => {
			s.startPos = new Vector3(-400, 0, 0);
			s.startSpeed = 4;
			s.accelerate = 0.1f;
		});
		LTAlphaAnima fade = add<LTAlphaAnima>(panel, a => {
			a.endAlpha = 1;
			a.startSpeed = 1;
			a.accelerate = 4;
		});
		group = add<LTAnimaGroup>(panel, g => g.animations.AddRange(new LTAnimation[] { slide, fade }));
		UISprite sprite = add<UISprite>(bar);
		progress = add<LTPbBarSprite>(bar, p => p.progress = sprite);
		UIWidget titleWidget = add<UIWidget>(title);
		text = add<LTTextSlideIn>(title, t => {
			t.startPos = new Vector3(0, 200, 0);
			t.endPos = new Vector3(0, 120, 0);
			t.mSlideMode = LTTextSlideIn.SLIDEMODE.DISTANCE;
			t.timeCount = 0.6f;
			t.timeToStart = 0.1f;
			t.startOnEnable = true;
		});

		foreach (LTAnimation anima in group.animations) {
			anima.callback += (target, intro, finish) => Console.WriteLine($"  event: {target.GetType().Name} {(intro ? "intro" : "outro")} {(finish ? "finished" : "started")}");
		}
		group.onGroupEvent += (now, show, intro, outro, shown, hidden) => Console.WriteLine($"  event: group {(show ? "showing" : "hiding")}: intro {intro}, outro {outro}, show {shown}, hide {hidden}; group {group.mStatus}");
		progress.onStart += show => Console.WriteLine($"  event: bar {(show ? "filling" : "emptying")}");
		progress.onEnd += show => Console.WriteLine($"  event: bar {(show ? "full" : "empty")}");

		Console.WriteLine("activating the scene: the title starts by itself (startOnEnable)");
		foreach (GameObject go in new[] { panel, bar, title }) {
			go.SetActive(true);
		}
		Console.WriteLine("intro: group.startIntro(), bar.showByTime(0.8, 0)");
		group.startIntro();
		progress.showByTime(0.8f, 0);
		run(LTAnimation.AnimaStatus.SHOW, LTTextSlideIn.STATUS.Show, panelWidget, titleWidget);

		Console.WriteLine("outro: group.startOutro(), bar.hideByTime(0.5, -1), title.startOutro()");
		group.startOutro();
		progress.hideByTime(0.5f, -1);
		text.startOutro();
		run(LTAnimation.AnimaStatus.HIDE, LTTextSlideIn.STATUS.Hide, panelWidget, titleWidget);
	}

	// Frames of 0.02 s until the panel, the bar and the title have finished; every fifth frame, where they are.
	static void run(LTAnimation.AnimaStatus panelEnd, LTTextSlideIn.STATUS titleEnd, UIWidget panelWidget, UIWidget titleWidget) {
		for (int frame = 1; group.mStatus != panelEnd || progress.enabled || text.mStatus != titleEnd; ++frame) {
			Frames.Step(0.02f, panel, bar, title);
			if (frame % 5 == 0) {
				Console.WriteLine($"frame {frame,3}: panel at {panel.transform.localPosition} alpha {panelWidget.alpha:F2} | bar {progress.progress.fillAmount:F2} | title at {title.transform.localPosition} alpha {titleWidget.alpha:F2}");
			}
		}
		Console.WriteLine($"finished:   panel at {panel.transform.localPosition} alpha {panelWidget.alpha:F2} | bar {progress.progress.fillAmount:F2} | title at {title.transform.localPosition} alpha {titleWidget.alpha:F2}");
	}
}
