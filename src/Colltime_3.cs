/*
 * Runs a third cooldown icon. After init has stored a positive duration, Execute resets the
 * remaining time to that duration and drains the icon's fill every 0.1 seconds. When the remaining
 * time is gone, the fill is forced back to exactly zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class Colltime_3 : MonoBehaviour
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
            current -= .1f;
            icon.fillAmount = current / duration;
            yield return seconds;
        }
        // Clearing both the fill and the remaining time here hides the small negative remainder
        // that the last 0.1 subtraction can leave.
        icon.fillAmount = 0f;
        current = 0f;
        yield return null;
    }
}
