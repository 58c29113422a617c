// Stand-in for Camera Transitions (CameraTransitions): a transition between two cameras draws nothing and runs for its duration on the simulated clock.
using UnityEngine;

namespace CameraTransitions
{
	public enum CameraTransitionEffects { FadeToGrayscale, SmoothLine }

	public class CameraTransition : MonoBehaviour
	{
		/// <summary>True from DoTransition until its time has passed on the clock.</summary>
		public bool IsRunning { get; private set; }

		/// <summary>Runs the effect from one camera to the other for the given seconds; the effect's own parameters only
		/// shape the picture, so they are not used. A call while a transition runs is ignored.</summary>
		public void DoTransition(CameraTransitionEffects transition, Camera from, Camera to, float time, params object[] parameters)
		{
			if (IsRunning) return;
			IsRunning = true;
			float end = Time.time + time;
			int startFrame = Time.frameCount;
			Runtime.AddTimer(() => IsRunning = Time.frameCount == startFrame || Time.time < end - 1e-4f);
		}
	}
}
