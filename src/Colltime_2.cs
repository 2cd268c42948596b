/*
 * Runs a second cooldown icon in the same way. Execute shows a full fill and drains it in
 * 0.1-second steps, and init first sets a positive duration and an empty icon. The fill is always
 * remaining time divided by duration.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Colltime_2 : MonoBehaviour
{
    public float duration;
    public float current;
    public Image icon;
    WaitForSeconds seconds = new WaitForSeconds(.1f);

    // Start is called before the first frame update
    public void Start()
    {

    }

    public void init(float du)
    {
        duration = du;
        current = du;
        icon.fillAmount = 0f;
    }

    public void Execute()
    {
        icon.fillAmount = 1f;
        current = duration;
        StartCoroutine(Activation());
    }

    IEnumerator Activation()
    {
        while (current > 0f)
        {
            // With duration 3, each step takes about 0.033 off the fill, and the loop ends after
            // roughly 30 steps.
            current -= .1f;
            icon.fillAmount = current / duration;
            yield return seconds;
        }
        icon.fillAmount = 0f;
        current = 0f;
        yield return null;
    }
}
