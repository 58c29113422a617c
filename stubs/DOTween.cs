// Stand-in for DOTween (DG.Tweening): tweens move their values on the stand-in engine's simulated clock.
// A tween plays from the frame after it is made (a tween of duration 0 completes on that frame), honours loops,
// eases, relative ends and sequences, and fires OnComplete at its end.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using Object = UnityEngine.Object;

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	/// <summary>A tween of a value read by a getter and written by a setter, from its value at the start to an end.</summary>
	public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
	{
		readonly DOGetter<T1> getter;
		readonly DOSetter<T1> setter;
		readonly T2 endInput;
		readonly Func<T1, T2, bool, T2> resolveEnd;
		readonly Func<T1, T2, float, T1> lerp;
		T1 startValue;
		T2 endValue;

		/// <summary>resolveEnd turns the end given (and whether it is relative) into the end to reach from the start value.</summary>
		internal TweenerCore(Object target, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration,
			Func<T1, T2, bool, T2> resolveEnd, Func<T1, T2, float, T1> lerp) : base(target, duration)
		{
			this.getter = getter; this.setter = setter; endInput = endValue; this.resolveEnd = resolveEnd; this.lerp = lerp;
		}

		internal override void Startup() { startValue = getter(); endValue = resolveEnd(startValue, endInput, relative); }
		internal override void Apply(float t) => setter(lerp(startValue, endValue, Eases.Evaluate(ease, t)));
	}
}

namespace DG.Tweening.Plugins.Options
{
	public struct FloatOptions { }
	public struct VectorOptions { }
	public struct ColorOptions { }
}

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public enum Ease { Linear, InBack, OutBack }
	public enum LoopType { Restart, Yoyo }
	/// <summary>Fast turns the shortest way to the end angles; FastBeyond360 goes to them as given (past 360); WorldAxisAdd adds them to the current rotation.</summary>
	public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd }

	public abstract class Tween
	{
		internal readonly Object target;
		internal float duration, position;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.Linear;
		internal bool relative, autoKill = true, isPlaying = true, isComplete, isKilled, startedUp, isNested, ticking;
		internal TweenCallback onComplete;
		int heldFrame;
		internal Func<bool> ticker;

		/// <summary>A new tween plays at once (DOTween's auto-play), moving from the next frame on.</summary>
		internal Tween(Object target, float duration)
		{
			this.target = target;
			this.duration = duration;
			Tick();
		}

		internal virtual float CycleDuration => duration;
		internal float FullDuration => loops < 0 ? float.PositiveInfinity : CycleDuration * loops;
		internal abstract void Startup();
		/// <summary>Shows the state at fraction t of one cycle.</summary>
		internal abstract void Apply(float t);

		/// <summary>The length of one cycle, or of all loops (infinity for endless loops).</summary>
		public float Duration(bool includeLoops = true) => includeLoops ? FullDuration : CycleDuration;

		/// <summary>Ends the tween; with complete true it first jumps to its end (an endless tween to the end of a forward cycle) and fires OnComplete.</summary>
		public void Kill(bool complete = false)
		{
			if (isKilled || isNested) return;
			if (complete) Complete();
			isKilled = true;
		}

		/// <summary>Back to the start values, paused.</summary>
		public void Rewind()
		{
			if (isKilled) return;
			if (startedUp) Goto(0f);
			isComplete = false;
			isPlaying = false;
		}

		internal void Complete()
		{
			if (isComplete) return;
			if (loops < 0) loops = 1;
			Goto(FullDuration);
		}

		internal void Play()
		{
			if (isKilled || isPlaying) return;
			isPlaying = true;
			Tick();
		}

		/// <summary>Registers the frame ticker that moves a playing tween on the clock.</summary>
		void Tick()
		{
			heldFrame = Time.frameCount;
			if (ticking) return;
			ticking = true;
			Runtime.AddTimer(ticker = () =>
			{
				if (!ReferenceEquals(target, null) && target == null) isKilled = true;
				if (isKilled || isNested || !isPlaying || isComplete) return ticking = false;
				if (Time.frameCount == heldFrame) return true;
				try { if (loops < 0) Runtime.Unseen(() => Goto(position + Time.deltaTime)); else Goto(position + Time.deltaTime); }   // a tween looping for ever keeps no one waiting
				catch { isKilled = true; ticking = false; throw; }
				if (isComplete && autoKill) isKilled = true;
				return ticking = !isComplete;
			}, loops < 0);
		}

		/// <summary>Moves to position p (seconds from the start, loops included), starting up the tween the first time.</summary>
		internal void Goto(float p)
		{
			if (!startedUp) { startedUp = true; Startup(); }
			float d = CycleDuration, full = FullDuration;
			bool end = p >= full;
			position = end ? full : Math.Max(0f, p);
			int cycle = 0;
			float t = 1f;
			if (end) cycle = loops - 1;
			else if (d > 0f) { cycle = (int)(position / d); t = position / d - cycle; }
			if (loopType == LoopType.Yoyo && cycle % 2 == 1) t = 1f - t;
			Apply(t);
			if (!end) isComplete = false;
			else if (!isComplete) { isComplete = true; onComplete?.Invoke(); }
		}
	}

	public abstract class Tweener : Tween
	{
		internal Tweener(Object target, float duration) : base(target, duration) { }
	}

	/// <summary>Tweens placed on one timeline; each starts up (reads its start value) when the timeline reaches it.</summary>
	public sealed class Sequence : Tween
	{
		readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
		float lastStart;

		internal Sequence() : base(null, 0f) { }

		internal override float CycleDuration => items.Count == 0 ? 0f : items.Max(i => i.at + i.tween.FullDuration);
		internal override void Startup() { }
		internal override void Apply(float t)
		{
			float p = t * CycleDuration;
			foreach (var (at, tween) in items)
				if (p >= at) tween.Goto(p - at);
				else if (tween.startedUp) tween.Goto(0f);
		}

		public Sequence Append(Tween t) => Insert(CycleDuration, t);
		public Sequence Join(Tween t) => Insert(lastStart, t);
		public Sequence Insert(float atPosition, Tween t)
		{
			t.isNested = true;
			items.Add((atPosition, t));
			lastStart = atPosition;
			return this;
		}
	}

	static class Eases
	{
		const float Overshoot = 1.70158f;
		internal static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.InBack: return t * t * ((Overshoot + 1f) * t - Overshoot);
				case Ease.OutBack: t -= 1f; return t * t * ((Overshoot + 1f) * t + Overshoot) + 1f;
				default: return t;
			}
		}
	}

	/// <summary>A wait for the end of a tween: it lasts until the tween completes or is killed.</summary>
	sealed class TweenWait : CustomYieldInstruction, ITimed
	{
		readonly Tween tween;
		internal TweenWait(Tween tween) { this.tween = tween; }
		public override bool keepWaiting => !tween.isComplete && !tween.isKilled;
	}

	public static class TweenSettingsExtensions
	{
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			if (!t.startedUp) { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; }
			if (t.loops < 0 && t.ticker != null) Runtime.Endless(t.ticker);
			return t;
		}
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		/// <summary>The end given is added to the value at the start.</summary>
		public static T SetRelative<T>(this T t) where T : Tween { if (!t.startedUp) t.relative = true; return t; }
		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}

	public static class TweenExtensions
	{
		public static T Play<T>(this T t) where T : Tween { t.Play(); return t; }
		public static CustomYieldInstruction WaitForCompletion(this Tween t) => new TweenWait(t);
	}

	public static class DOTween
	{
		public static Sequence Sequence() => new Sequence();

		/// <summary>Fades the alpha of the colour the getter reads; the other channels are left as they are.</summary>
		public static TweenerCore<Color, Color, ColorOptions> ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration) =>
			Alpha(null, getter, setter, endValue, duration);

		internal static TweenerCore<Color, Color, ColorOptions> Alpha(Object target, DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration) =>
			new TweenerCore<Color, Color, ColorOptions>(target, getter, c => { Color now = getter(); now.a = c.a; setter(now); },
				new Color(0, 0, 0, endValue), duration,
				(s, e, rel) => new Color(s.r, s.g, s.b, rel ? s.a + e.a : e.a),
				(s, e, t) => new Color(s.r, s.g, s.b, s.a + (e.a - s.a) * t));

		internal static TweenerCore<float, float, FloatOptions> Float(Object target, DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
			new TweenerCore<float, float, FloatOptions>(target, getter, setter, endValue, duration, (s, e, rel) => rel ? s + e : e, (s, e, t) => s + (e - s) * t);

		internal static TweenerCore<Vector3, Vector3, VectorOptions> Vector(Object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration,
			Func<Vector3, Vector3, bool, Vector3> resolveEnd = null) =>
			new TweenerCore<Vector3, Vector3, VectorOptions>(target, getter, setter, endValue, duration, resolveEnd ?? ((s, e, rel) => rel ? s + e : e), Vector3.LerpUnclamped);
	}

	/// <summary>The shortcuts on the engine's objects: the tween's target is the object, and a tween whose target is destroyed is killed.</summary>
	public static class ShortcutExtensions
	{
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration) =>
			DOTween.Vector(target, () => target.localScale, v => target.localScale = v, endValue, duration);
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration) =>
			DOScale(target, Vector3.one * endValue, duration);

		public static TweenerCore<float, float, FloatOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
			DOTween.Float(target, () => target.localPosition.x, x =>
			{
				Vector3 p = target.localPosition;
				target.localPosition = new Vector3(snapping ? Mathf.Round(x) : x, p.y, p.z);
			}, endValue, duration);
		public static TweenerCore<float, float, FloatOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
			DOTween.Float(target, () => target.localPosition.y, y =>
			{
				Vector3 p = target.localPosition;
				target.localPosition = new Vector3(p.x, snapping ? Mathf.Round(y) : y, p.z);
			}, endValue, duration);

		/// <summary>Turns the local Euler angles as the mode says (see RotateMode).</summary>
		public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
			DOTween.Vector(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, (s, e, rel) =>
			{
				if (rel || mode == RotateMode.WorldAxisAdd) return s + e;
				if (mode == RotateMode.FastBeyond360) return e;
				return s + new Vector3(Mathf.DeltaAngle(s.x, e.x), Mathf.DeltaAngle(s.y, e.y), Mathf.DeltaAngle(s.z, e.z));
			});

		public static TweenerCore<Color, Color, ColorOptions> DOFade(this Material target, float endValue, float duration) =>
			DOTween.Alpha(target, () => target.color, c => target.color = c, endValue, duration);
	}
}
