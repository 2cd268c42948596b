/*
 * Casts the boss's area spell. A coroutine waits 2 seconds, fires the Attack animation trigger,
 * and 0.3 seconds later deals 30 damage to any collider tagged Player inside a box. After another
 * 0.8 seconds it deactivates the object named BossPaturn. The hit box is drawn in red in the
 * editor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossSpell : MonoBehaviour
{
    public Transform boxpos;
    public Vector2 boxSize;
    Animator anim;
    bool casting;

    void Start()
    {
      anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
      if (casting) return;
      casting = true;
      StartCoroutine("BossSpellAttack");
    }

	IEnumerator BossSpellAttack()
	{
		yield return new WaitForSeconds(2f);
    anim.SetTrigger("Attack");
		yield return new WaitForSeconds(0.3f);
		SpellAttack();
		yield return new WaitForSeconds(0.8f);
		casting = false;
		GameObject.Find("BossPaturn").SetActive(false);
	}

	public void SpellAttack()
	{
		Debug.Log("Spell!");
		// Each cast mirrors the box's local x, so casts alternate sides of the boss; a box at x =
		// 1.5 strikes at -1.5 on the next cast.
		boxpos.localPosition = new Vector3(boxpos.localPosition.x * -1, boxpos.localPosition.y);
		Collider2D[] collider2Ds = Physics2D.OverlapBoxAll(boxpos.position, boxSize, 0f);

		foreach(Collider2D collider in collider2Ds)
		{
			if(collider.tag == "Player")
			{
        Debug.Log("damage");
        GameObject.Find("Player").GetComponent<Player>().TakePlayerDamage(30f);
			}
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireCube(boxpos.position, boxSize);
	}
}
