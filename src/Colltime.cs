/*
 * Drives a skill cooldown icon. init stores the duration and shows the icon empty. Execute fills
 * the icon and starts a coroutine that drains it in 0.1-second steps until no time remains, then
 * clears the fill. init must set a positive duration first, because it is the divisor of the fill
 * ratio.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Colltime : MonoBehaviour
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
            // With duration 2, each step lowers the fill by 0.05, so the icon empties after about
            // 20 steps, or roughly 2 seconds.
            current -= .1f;
            icon.fillAmount = current / duration;
            yield return seconds;
        }
        icon.fillAmount = 0f;
        current = 0f;
        yield return null;
    }
}
