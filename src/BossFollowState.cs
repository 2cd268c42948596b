/*
 * Boss chase state. While the boss is not dead, it moves toward the player at
 * enemy.Speed until it is within 2.5 units, then clears isFollow. It also turns to face the player
 * every frame.
 */
using UnityEngine;

public class BossFollowState : StateMachineBehaviour
{
    public Transform enemyTransform;
    Enemy enemy;
    
    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        enemy = animator.GetComponent<Enemy>();
        enemyTransform = animator.GetComponent<Transform>();
    }

    public override void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Once its own Enemy reports isDie, all movement and turning in this state stop.
        if(enemy.isDie != true)
        {
            if (Vector2.Distance(enemyTransform.position, enemy.player.position) > 2.5f)
            {
                // MoveTowards caps each step at deltaTime × Speed and never overshoots. With Speed
                // 3 at 60 fps, the boss covers 0.05 units per frame.
                enemyTransform.position = Vector2.MoveTowards(enemyTransform.position, enemy.player.position, Time.deltaTime * enemy.Speed);
            }
            else
            {
                animator.SetBool("isFollow", false);
            }

            enemy.DirectionEnemy(enemy.player.position.x, enemyTransform.position.x);
        }
        
    }

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        
    }
}
