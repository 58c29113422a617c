/*
 * Drives the opacity of one highlighter mesh's material with DOTween, either as coroutine fades
 * the caller can wait on or as steady and looping tweens that run on their own. Each method reads
 * and writes the material colour through the MeshRenderer on the highlighter object and switches
 * that object on or off, so a hidden highlighter becomes visible only through FadeIn, ConstantOn
 * or the FlashingOn overloads. The steady and flashing tweens are kept in activeTween so
 * FlashingOff and Off can stop them.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

public class LightweightHighlighter : MonoBehaviour
{
    
    /// <summary>
    /// Latest tween from ConstantOn or FlashingOn, killed with completion by FlashingOff and Off.
    /// </summary>
    Tween activeTween;
    /// <summary>
    /// Set by FlashingOn; FlashingOff kills activeTween only when this is true.
    /// </summary>
    bool isFlashing;
    

    public GameObject highlighter;

    float fadeInDuration = 0.75f;
    float fadeOutDuration = 0.38f;

    public IEnumerator FadeIn()
    {
        Debug.Log("LightWeightHighlighter - executing FadeIn()");
        // Alpha is zeroed before SetActive so the mesh does not appear at its previous opacity for
        // a frame before the fade starts.
        var highlightColor = highlighter.GetComponent<MeshRenderer>().material.color;
        highlightColor.a = 0;
        highlighter.GetComponent<MeshRenderer>().material.color = highlightColor;
        highlighter.SetActive(true);
        // Yielding WaitForCompletion keeps the caller's coroutine suspended for the whole 0.75 s
        // fade up to alpha 1.
        yield return highlighter.GetComponent<MeshRenderer>().material.DOFade(1.0F, fadeInDuration).WaitForCompletion();
        Debug.Log("LightWeightHighlighter - exiting FadeIn()");

    }

    public IEnumerator FadeOut()
    {
        Debug.Log("LightWeightHighlighter - executing FadeOut()");
        yield return highlighter.GetComponent<MeshRenderer>().material
            .DOFade(0.0F, fadeOutDuration)
            .OnComplete(() =>
            {
                // Deactivating in OnComplete rather than before the fade keeps the fade visible,
                // and the object is already off when the coroutine resumes.
                highlighter.SetActive(false);
            })
            .WaitForCompletion();
        
        Debug.Log("LightWeightHighlighter - exiting FadeOut()");
    }

    public void ConstantOffImmediate()
    {
        highlighter.SetActive(false);
    }
    
    /// <summary>
    /// Fades to alpha 0 over time seconds but leaves the object active; this tween is not stored in
    /// activeTween.
    /// </summary>
    public void ConstantOff(float time = 0.25f)
    {
        
        // set the highlighter's opacity to zero
        var highlightOpacityTween = DOTween.ToAlpha(
            ()=> highlighter.GetComponent<MeshRenderer>().material.color, 
            x=>highlighter.GetComponent<MeshRenderer>().material.color = x, 
            0, 
            time);
        highlightOpacityTween.Play();
        
    }

    public void ConstantOn(Color color, float time = 0.25f, float extent = 1f)
    {
        var highlightColor = color;
        highlighter.SetActive(true);
        // The passed colour's own alpha is the starting point: alpha 0 with extent 1 fades fully
        // in over 0.25 s, while alpha 1 with extent 0.5 fades down to half.
        highlighter.GetComponent<MeshRenderer>().material.color = highlightColor;
        
        
        activeTween = DOTween.ToAlpha(
        ()=> highlighter.GetComponent<MeshRenderer>().material.color, 
        x=>highlighter.GetComponent<MeshRenderer>().material.color = x, 
        extent, 
        time);

        activeTween.Play();
    }

    public void FlashingOff()
    {
        if (isFlashing)
        {
            activeTween.Kill(true);
        }
        
        highlighter.SetActive(false);
    }

    public void FlashingOn(float freq)
    {
        Color color = new Color(0, 1, 1);
        // Uses fixed values: cyan, end alpha 1 and a 0.5 s half-cycle.
        FlashingOn(color, 1f, 0.5f);
    }
    
    public void FlashingOn(Color color, float endValue, float freq)
    {
        highlighter.SetActive(true);
        // Starts fully transparent so each flash rises from 0 to endValue.
        color = new Color(color.r, color.g, color.b, 0);
        highlighter.GetComponent<MeshRenderer>().material.color = color;

        activeTween = DOTween.ToAlpha(
            ()=> highlighter.GetComponent<MeshRenderer>().material.color, 
            x=>highlighter.GetComponent<MeshRenderer>().material.color = x, 
            endValue, 
            freq);

        // Loops of -1 repeat forever, and Yoyo plays every other loop in reverse, so with freq 0.5
        // one full on-off cycle takes 1 s.
        activeTween.SetLoops(-1, LoopType.Yoyo);
        isFlashing = true;
        activeTween.Play();
    }

    public void Off()
    {
        // Kill(true) completes the tween before killing it, and the object is then hidden whatever
        // alpha that left.
        activeTween.Kill(true);
        highlighter.SetActive(false);

    }
    
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
