using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CardAnimations : MonoBehaviour
{
    public Vector3 initialScale;

    /// <summary>
    /// Caches the current scale, unless already zero, as the size to grow to, then starts the card at zero scale so it
    /// appears from nothing.
    /// </summary>
    public IEnumerator SpinAndGrow()
    {
        Debug.Log("CardAnimations - Executing SpinAndGrow()");

        // Memorize initial scale
        if (this.gameObject.transform.localScale != Vector3.zero)
        {
            this.initialScale = this.gameObject.transform.localScale;
        }
        // Set scale to 0 on all sides
        this.gameObject.transform.localScale =
            new Vector3(0, 0, 0);
        // Make card visible
        this.gameObject.SetActive(true);

        // Create scale tween
        Tween scaleTween =
            this.gameObject.transform.DOScale(this.initialScale, 1.3f);

        // Create rotate tween
        Tween rotateTween =
            this.gameObject.transform.DOLocalRotate(
                new Vector3(0, 360, 0), 1.0f, RotateMode.WorldAxisAdd
            );

        // Create sequence
        Sequence spinAndGrowSequence = DOTween.Sequence();

        // Append growth tween to sequence
        spinAndGrowSequence.Append(scaleTween);

        // Join rotation tween to sequence
        spinAndGrowSequence.Join(rotateTween);

        // Wait for the tween to complete
        yield return spinAndGrowSequence.Play().WaitForCompletion();

        // Join makes the 1.0s spin run alongside the 1.3s growth, so the spin ends before the card
        // reaches full size.
        Debug.Log("CardAnimations - Exiting SpinAndGrow()");

        yield return null;
    }

    public IEnumerator SpinAndShrink()
    {
        Debug.Log("CardAnimations - Executing SpinAndShrink()");

        // Skips the cache when already at zero so a second shrink does not overwrite the true size
        // with zero and break a later grow.
        if (this.gameObject.transform.localScale != Vector3.zero)
        {
            this.initialScale = this.gameObject.transform.localScale;
        }

        // Create scale tween
        Tween scaleTween =
            this.gameObject.transform.DOScale(Vector3.zero, 1.0f);

        // Create rotate tween
        Tween rotateTween =
            this.gameObject.transform.DOLocalRotate(
                new Vector3(0, -360, 0), 1.0f, RotateMode.WorldAxisAdd
            );

        // Create sequence
        Sequence spinAndShrinkSequence = DOTween.Sequence();

        // Append shrink tween to sequence
        spinAndShrinkSequence.Append(scaleTween);

        // Join rotation tween to sequence
        spinAndShrinkSequence.Join(rotateTween);

        // Wait for the tween to complete
        yield return spinAndShrinkSequence.Play().WaitForCompletion();

        Debug.Log("CardAnimations - Exiting SpinAndShrink()");

        yield return null;
    }

    public IEnumerator FadeIn()
    {
        Debug.Log("CardAnimations - Executing FadeIn()");

        // DOFade changes the material's alpha, so it only shows with a shader that supports
        // transparency; material gives this renderer its own copy.
        yield return    
            this.gameObject.
                GetComponent<MeshRenderer>().material.
                    DOFade(1.0f, 1.0f).WaitForCompletion();

        Debug.Log("CardAnimations - Exiting FadeIn()");
    }

    public IEnumerator FadeOut()
    {
        Debug.Log("CardAnimations - Executing FadeOut()");

        yield return
            this.gameObject.
                GetComponent<MeshRenderer>().material.
                    DOFade(0.0f, 1.0f).WaitForCompletion();

        Debug.Log("CardAnimations - Exiting FadeOut()");
    }

    IEnumerator TestSequence1()
    {
        yield return StartCoroutine(FadeOut());

        this.gameObject.GetComponent<DiscardsCardController>().cardId =
            this.gameObject.GetComponent<DiscardsCardController>().cardId + 1;
        this.gameObject.GetComponent<DiscardsCardController>().ShowFace();

        // Fade in card color
        Color oldColor = this.gameObject.GetComponent<Renderer>().material.color;
        // Alpha is forced to zero first so FadeIn starts from invisible even if FadeOut left some
        // alpha.
        Color newColor = new Color(oldColor.r, oldColor.g, oldColor.b, 0.0f);
        this.gameObject.GetComponent<Renderer>().material.color = newColor;

        yield return StartCoroutine(FadeIn());

        this.gameObject.GetComponent<DiscardsCardController>().HideCard();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
