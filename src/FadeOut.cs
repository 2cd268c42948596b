/*
 * Fades a full-screen image between black and clear. Start runs the fade-out, which lowers alpha
 * from 1 in 0.03 steps. FadeIn raises alpha from 0 in the same steps.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FadeOut : MonoBehaviour
{

    public Image image;
    // Start is called before the first frame update
    void Start()
    {
        StartButton();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void StartButton()
    {
        StartCoroutine(FadeControl());
    }

    IEnumerator FadeControl()
    {
        float fadeCount = 1f;
        // Starting at 1, the loop runs about 34 steps and sets a final alpha just below zero.
        while (fadeCount >= 0f)
        {
            fadeCount -= 0.03f;
            // Each wait is at least one frame. Below 100 fps every step therefore lasts a frame,
            // and the fade takes longer on slower machines.
            yield return new WaitForSeconds(0.01f);
            image.color = new Color(0, 0, 0, fadeCount);
        }
    }

    public void FadeIn()
    {
        StartCoroutine(FadeInControl());
    }

    IEnumerator FadeInControl()
    {
        float fadeCount = 0f;
        while (fadeCount < 1f)
        {
            fadeCount += 0.03f;
            yield return new WaitForSeconds(0.01f);
            // Starting at 0, the loop stops once alpha reaches or passes 1, after about 34 steps.
            image.color = new Color(0, 0, 0, fadeCount);
        }
    }
}
