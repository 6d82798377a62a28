/*
 * Animator state behaviour that, on each state entry, fetches the animated object's EnemyScript
 * once and keeps it for later entries.
 */
using UnityEngine;

public class EnemyBehaviourScript : StateMachineBehaviour
{

    protected EnemyScript enemy;
    public EnemyAnimationStates enemyStates;




    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        if (enemy == null)
        {

            enemy = animator.gameObject.GetComponent<EnemyScript>();

        }




    }







}
