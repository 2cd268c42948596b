/*
 * Damage zone for a box centred on its own position. Each frame it gathers the overlapping
 * colliders. When not on cooldown, it deals lightningDamage to the first collider tagged Enemy and
 * blocks further hits for 0.4 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lightning : MonoBehaviour
{
    public float lightningDamage = 1;

    public Vector2 Attackbox;
    private bool doLightning;

    void Start()
    {
        doLightning = false;
    }

    // Update is called once per frame
    void Update()
    {
        

        Collider2D[] collider2Ds = Physics2D.OverlapBoxAll(transform.position, Attackbox, 0f);
        foreach (Collider2D collider in collider2Ds)
        {
            // doLightning turns true on the first hit, so only one enemy takes damage per
            // 0.4-second window, even when several overlap.
            if (collider.tag == "Enemy" && !doLightning)
            {
                doLightning = true;
                StartCoroutine("lightningCool");
                collider.GetComponent<Enemy>().TakeDamage(lightningDamage);
            }
            Debug.Log(collider.tag);
        }
    }

    IEnumerator lightningCool()
    {
        yield return new WaitForSeconds(0.4f);
        // Clearing the flag ends the cooldown, so the next frame with an enemy in the box can hit
        // again.
        doLightning = false;
    }
    

}
