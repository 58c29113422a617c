/*
 * Coroutine animations that move a UI prompt on and off screen with DOTween, each yielding until
 * its tween or sequence completes so callers can chain them. Every move is relative to the
 * object's current local position, so the slides and the two spin animations come in pairs whose
 * net offsets cancel. The object is switched on at the start of the show animations and off at the
 * end of SlideOffLeft.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIPromptAnimations : MonoBehaviour
{
	// Start is called before the first frame update
	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		
	}

	public IEnumerator SlideOnRight()
	{
		Debug.Log("UIPromptAnimations - Executing NewSlideOnRight()");
		gameObject.SetActive(true);        
		// Moves 650 units right of wherever the prompt is now; OutBack overshoots slightly before
		// settling.
		activeTween = gameObject.transform.DOLocalMoveX(650, slideOnDuration, false)
			.SetRelative()
			.SetEase(Ease.OutBack)
			.SetAutoKill();
		
		// Suspends the caller until the slide finishes, so code after a yield on this coroutine
		// sees the prompt in place.
		yield return activeTween.Play().WaitForCompletion();
		Debug.Log("UIPromptAnimations - Exiting NewSlideOnRight()");
	}

	public IEnumerator SlideOffLeft()
	{
		activeTween = gameObject.transform.DOLocalMoveX(-650, slideOffDuration, false)
			.SetRelative()
			.SetEase(Ease.InBack)
			.SetAutoKill();
		
		yield return activeTween.Play().WaitForCompletion();
		// Deactivates only after the tween ends, once the -650 move has undone SlideOnRight's
		// +650.
		gameObject.SetActive(false);
	}

	public IEnumerator SpinAndGrow()
	{
		Debug.Log("UIPromptAnimations - Executing NewSpinAndGrow()");
		// Scale starts at zero before activation so the prompt does not flash at full size.
		gameObject.transform.localScale = new Vector3(0, 0, 0);
		gameObject.SetActive(true);
		
		Tween scaleTween = gameObject.transform.DOScale(Vector3.one, 1);
		
		Tween riseTween = gameObject.transform.DOLocalMoveY(300, 0.75f, false)
			.SetRelative();
		
		Tween fallTween = gameObject.transform.DOLocalMoveY(-100, 0.25f, false)
			.SetRelative();
		
		Tween centerTween = gameObject.transform.DOLocalMoveX(-90, 1, false)
			.SetRelative();
		
		Tween rotateTween = gameObject.transform.DOLocalRotate(new Vector3(0, 0, 720), 1, RotateMode.FastBeyond360)
			.SetRelative();
        
		Sequence spinAndGrowSequence = DOTween.Sequence();
		spinAndGrowSequence.Append(riseTween);
		spinAndGrowSequence.Join(scaleTween);
		spinAndGrowSequence.Join(rotateTween);
		spinAndGrowSequence.Join(centerTween);
		// Rise, scale, spin and X move all start at 0, and the fall is inserted at 0.75 s when the
		// rise ends, so the sequence lasts 1 s and nets +200 in Y and -90 in X.
		spinAndGrowSequence.Insert(riseTween.Duration(true), fallTween);
		
		yield return spinAndGrowSequence.Play().WaitForCompletion();
		Debug.Log("UIPromptAnimations - Exiting NewSpinAndGrow()");
	}

	public IEnumerator SpinAndShrink(Action doAfterMove)
	{
		Debug.Log("UIPromptAnimations - Executing NewSpinAndShrink()");
		
		
		Tween scaleTween = gameObject.transform.DOScale(Vector3.zero, 1);
		
		Tween riseTween = gameObject.transform.DOLocalMoveY(100, 0.75f, false)
			.SetRelative();
		
		Tween fallTween = gameObject.transform.DOLocalMoveY(-300, 0.25f, false)
			.SetRelative();
		
		Tween centerTween = gameObject.transform.DOLocalMoveX(90, 1, false)
			.SetRelative();
		
		Tween rotateTween = gameObject.transform.DOLocalRotate(new Vector3(0, 0, 720), 1, RotateMode.FastBeyond360)
			.SetRelative();
        
		Sequence spinAndGrowSequence = DOTween.Sequence();
		spinAndGrowSequence.Append(riseTween);
		spinAndGrowSequence.Join(scaleTween);
		spinAndGrowSequence.Join(rotateTween);
		spinAndGrowSequence.Join(centerTween);
		// Mirrors SpinAndGrow: rise 100 then fall 300 nets -200 in Y and +90 in X, cancelling its
		// offsets.
		spinAndGrowSequence.Insert(riseTween.Duration(true), fallTween);
		
		yield return spinAndGrowSequence.Play().WaitForCompletion();
		// Runs only after the sequence completes; a null action is skipped.
		doAfterMove?.Invoke();
		Debug.Log("UIPromptAnimations - Exiting NewSpinAndShrink()");
	}
	
	Tween activeTween;
	/// <summary>
	/// Slide durations in seconds, settable in the Inspector.
	/// </summary>
	public float slideOnDuration = 1;
	public float slideOffDuration = 1;
}
