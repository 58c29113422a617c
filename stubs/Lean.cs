// Stand-in for Lean Touch (namespace Lean): finger events raised from the touches the host plays
// (Press, MoveTo, Release), timed on the stand-in engine's clock.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lean
{
	public class LeanFinger
	{
		public int Index;
		public float Age;
		public bool Down;
		public Vector2 StartScreenPosition, LastScreenPosition, ScreenPosition;
		public bool StartedOverGui, IsOverGui;
		public Vector2 DeltaScreenPosition => ScreenPosition - LastScreenPosition;
		public Vector2 SwipeDelta => ScreenPosition - StartScreenPosition;
		public Vector2 ScaledSwipeDelta => SwipeDelta / (Screen.dpi / 200f);
		public Ray GetRay(Camera camera = null) => (camera ?? Camera.main).ScreenPointToRay(ScreenPosition);
		public void ClearSnapshots(int count = -1) { }
	}

	public static class LeanTouch
	{
		public const float TapThreshold = 0.2f, HeldThreshold = 0.5f, SwipeThreshold = 50f;
		public static readonly List<LeanFinger> Fingers = new List<LeanFinger>();
		public static event Action<LeanFinger> OnFingerDown, OnFingerSet, OnFingerUp, OnFingerTap, OnFingerSwipe, OnFingerHeldDown, OnFingerHeldSet, OnFingerHeldUp;

		/// <summary>Moves the object by a screen distance, turned into world units by the camera.</summary>
		public static void MoveObject(Transform transform, Vector2 deltaScreen, Camera camera = null)
		{
			if (transform == null) return;
			camera = camera ?? Camera.main;
			if (camera == null) return;
			Vector3 d = camera.ScreenToWorldPoint(deltaScreen) - camera.ScreenToWorldPoint(Vector2.zero);
			transform.position += new Vector3(d.x, d.y, 0);
		}

		/// <summary>Puts a finger down at a screen point (the host's touch). Each frame it ages and, held long enough, raises OnFingerHeldSet.</summary>
		public static LeanFinger Press(Vector2 screen)
		{
			var f = new LeanFinger { Index = Fingers.Count, Down = true, StartScreenPosition = screen, LastScreenPosition = screen, ScreenPosition = screen };
			Fingers.Add(f);
			OnFingerDown?.Invoke(f);
			bool held = false;
			Runtime.AddTimer(() =>
			{
				if (!f.Down) return false;
				f.Age += Time.deltaTime;
				OnFingerSet?.Invoke(f);
				if (f.Age >= HeldThreshold)
				{
					if (!held) { held = true; OnFingerHeldDown?.Invoke(f); }
					OnFingerHeldSet?.Invoke(f);
				}
				return f.Down;
			});
			return f;
		}

		/// <summary>The finger's place for this frame (the host moves it once a frame): the delta from the last one holds all frame long.</summary>
		public static void MoveTo(LeanFinger f, Vector2 screen)
		{
			f.LastScreenPosition = f.ScreenPosition;
			f.ScreenPosition = screen;
		}

		/// <summary>Lifts the finger: OnFingerUp, then a tap (short, still) or a swipe (short, moved).</summary>
		public static void Release(LeanFinger f)
		{
			f.Down = false;
			bool quick = f.Age <= TapThreshold;
			float moved = f.SwipeDelta.magnitude;
			if (f.Age >= HeldThreshold) OnFingerHeldUp?.Invoke(f);
			OnFingerUp?.Invoke(f);
			if (quick && moved < SwipeThreshold) OnFingerTap?.Invoke(f);
			else if (quick) OnFingerSwipe?.Invoke(f);
			Fingers.Remove(f);
		}

		public static void Reset()
		{
			Fingers.Clear();
			OnFingerDown = OnFingerSet = OnFingerUp = OnFingerTap = OnFingerSwipe = OnFingerHeldDown = OnFingerHeldSet = OnFingerHeldUp = null;
		}
	}
}
