using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Fades the Texts and Images of this object and its children in or out over the given seconds.
/// A new fade takes over from one still running, from the alpha reached so far, and its first step
/// is taken at once, so a FadeOut(0.01f) just before a FadeIn starts the fade in from clear. Shown
/// means each graphic's own alpha as first found; the object stays active when faded out.
/// </summary>
public class FadeObjectInOut : MonoBehaviour {

	Graphic[] graphics;
	float[] shownAlpha;
	float level = 1.0f;	// 0 is clear, 1 is shown

	public void FadeIn(float seconds) {
		StartFade(1.0f, seconds);
	}

	public void FadeOut(float seconds) {
		StartFade(0.0f, seconds);
	}

	void StartFade(float target, float seconds) {
		if (graphics == null) {
			graphics = GetComponentsInChildren<Graphic>(true);
			shownAlpha = new float[graphics.Length];
			for (int i = 0; i < graphics.Length; i++)
				shownAlpha[i] = graphics[i].color.a;
		}
		StopAllCoroutines();
		StartCoroutine(Fade(target, seconds));
	}

	IEnumerator Fade(float target, float seconds) {
		while (level != target) {
			level = Mathf.MoveTowards(level, target, seconds > 0 ? Time.deltaTime / seconds : 1.0f);
			for (int i = 0; i < graphics.Length; i++) {
				Color color = graphics[i].color;
				color.a = shownAlpha[i] * level;
				graphics[i].color = color;
			}
			yield return null;
		}
	}
}
