// A small working replacement for the LeanTween tweening library, with only what
// LeanTweenManager calls: tweens that move or resize an LTRect along an ease, run each frame by
// an object of LeanTween's own in the scene.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tween without setEase keeps easeOutElastic, this enum's first value, unlike LeanTween, where
/// an LTDescr's default ease is linear.
/// </summary>
public enum LeanTweenType { easeOutElastic, easeInOutCubic, easeOutExpo, easeSpring, easeOutCirc, easeInCirc }

public class LTRect {
	public Rect rect;

	public LTRect(float x, float y, float width, float height) {
		rect = new Rect(x, y, width, height);
	}
}

public class LTDescr {
	internal LTRect target;
	internal Vector2 from, to;
	internal bool scale, started;
	internal float time, delay, passed;
	internal LeanTweenType ease;

	public LTDescr setEase(LeanTweenType ease) {
		this.ease = ease;
		return this;
	}

	public LTDescr setDelay(float delay) {
		this.delay = delay;
		return this;
	}
}

public class LeanTween : MonoBehaviour {
	List<LTDescr> tweens = new List<LTDescr>();

	public static LTDescr move(LTRect ltRect, Vector2 to, float time) {
		return add(new LTDescr { target = ltRect, to = to, time = time });
	}

	public static LTDescr scale(LTRect ltRect, Vector2 to, float time) {
		return add(new LTDescr { target = ltRect, to = to, time = time, scale = true });
	}

	static LTDescr add(LTDescr tween) {
		LeanTween driver = (LeanTween)FindObjectOfType(typeof(LeanTween));
		if(driver == null)
			driver = new GameObject("~LeanTween").AddComponent<LeanTween>();
		driver.tweens.Add(tween);
		return tween;
	}

	void Update() {
		foreach(LTDescr tween in tweens.ToArray()) {
			tween.passed += Time.deltaTime;
			if(tween.passed < tween.delay)
				continue;
			Rect rect = tween.target.rect;
			if(!tween.started) {
				tween.started = true;
				tween.from = tween.scale ? new Vector2(rect.width, rect.height) : new Vector2(rect.x, rect.y);
			}
			float t = Math.Min(1, (tween.passed - tween.delay) / tween.time);
			float e = ease(tween.ease, t);
			float x = t < 1 ? tween.from.x + (tween.to.x - tween.from.x) * e : tween.to.x;
			float y = t < 1 ? tween.from.y + (tween.to.y - tween.from.y) * e : tween.to.y;
			if(tween.scale) {
				rect.width = x;
				rect.height = y;
			} else {
				rect.x = x;
				rect.y = y;
			}
			tween.target.rect = rect;
			if(t == 1)
				tweens.Remove(tween);
		}
	}

	/// <summary>How far along the way a tween is at time t, both from 0 to 1.</summary>
	static float ease(LeanTweenType type, float t) {
		switch(type) {
			case LeanTweenType.easeOutElastic: return 1 - (float)(Math.Pow(2, -10 * t) * Math.Cos(t * 6.5 * Math.PI));
			case LeanTweenType.easeSpring: return 1 - (float)(Math.Pow(1 - t, 2.2) * Math.Cos(t * 4.5 * Math.PI));
			case LeanTweenType.easeInOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(2 - 2 * t, 3) / 2;
			case LeanTweenType.easeOutExpo: return 1 - (float)Math.Pow(2, -10 * t);
			case LeanTweenType.easeOutCirc: return (float)Math.Sqrt(1 - (1 - t) * (1 - t));
			default: return 1 - (float)Math.Sqrt(1 - t * t); // easeInCirc
		}
	}
}
