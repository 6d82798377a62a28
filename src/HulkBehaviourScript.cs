using UnityEngine;

/// <summary>
/// On each state entry, caches the animated object's PlayerScript once and writes this behaviour's
/// states value into its currentState.
/// </summary>
public class HulkBehaviourScript : StateMachineBehaviour {

    protected PlayerScript player;
    public HulkAnimationStates states;

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {

        if (player == null)
        {

            player = animator.gameObject.GetComponent<PlayerScript>();

        }

        player.currentState = states;


    }


}
