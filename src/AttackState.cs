/*
 * Attack state for an enemy. On entry it caches the Enemy component. On exit it reloads atkDelay
 * from atkCool. ReadyState fires Attack only while atkDelay is at or below zero, so this reload
 * spaces out attacks.
 */
using UnityEngine;

public class AttackState : StateMachineBehaviour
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

	}

	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		enemy.atkDelay = enemy.atkCool;
	}
}
