/*
 * Walks an enemy back to its home point. Each frame it clears isBack once the enemy is within 1
 * unit of home or within 4 units of the player. Otherwise it faces home and moves toward it at
 * enemy.Speed units per second.
 */
using UnityEngine;

public class BackState : StateMachineBehaviour
{
    Transform enemyTransform;
	Enemy enemy;

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		enemy = animator.GetComponent<Enemy>();
		enemyTransform = animator.GetComponent<Transform>();
	}

	public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// The player check ends the return early, so an enemy heading home stops as soon as the
		// player comes within 4 units.
		if(Vector2.Distance(enemy.home, enemyTransform.position) < 1f || Vector2.Distance(enemyTransform.position, enemy.player.position) < 4f)
		{
			animator.SetBool("isBack", false);
		}
		else
		{
			enemy.DirectionEnemy(enemy.home.x, enemyTransform.position.x);
			enemyTransform.position = Vector2.MoveTowards(enemyTransform.position, enemy.home, Time.deltaTime * enemy.Speed);
		}
	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        
	}

	
}
