/*
 * Idle state for an enemy. Each frame it compares the distance to the player with AttackPos and
 * sets isFollow once the player is close enough, so the Animator can leave idle.
 */
using UnityEngine;

public class IdleState : StateMachineBehaviour
{
    public float AttackPos;
    Transform enemyTransform;
    Enemy enemy;
    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        enemy = animator.GetComponent<Enemy>();
        enemyTransform = animator.GetComponent<Transform>();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The test uses <=, so with AttackPos 5 a player exactly 5 units away already triggers the
        // chase.
        if(Vector2.Distance(enemyTransform.position, enemy.player.position) <= AttackPos)
        {
            animator.SetBool("isFollow", true);
        }
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }
}
