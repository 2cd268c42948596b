/*
 * State for an enemy within reach of the player. While the enemy is alive, it fires
 * the Attack trigger whenever atkDelay is at or below zero. If the player is more than 1 unit
 * away, it sets isFollow and turns toward the player.
 */
using UnityEngine;

public class ReadyState : StateMachineBehaviour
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
        if(enemy.isDie != true)
        {
            // AttackState refills atkDelay from atkCool on exit, so Attack fires again only once
            // atkDelay is back at zero or below.
            if (enemy.atkDelay <= 0f)
            {
                animator.SetTrigger("Attack");
            }
    
            if(Vector2.Distance(enemy.player.position, enemyTransform.position) > 1f)
            {
                animator.SetBool("isFollow", true);
    
                // Facing changes only in this branch. Within 1 unit the enemy keeps its current
                // direction.
                enemy.DirectionEnemy(enemy.player.position.x, enemyTransform.position.x);
            }
        }
        
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }
}
