/*
 * Starts a character walking: _Destination sets the walking animator flag and sends the
 * NavMeshAgent to the given object's current position.
 */
using UnityEngine;
using UnityEngine.AI;

public class PassengerWalk : MonoBehaviour
{

    NavMeshAgent agent;
    Animator ani;


    void Start()
    {

        agent = this.GetComponent<NavMeshAgent>();
    }
    void Awake()
    {
        ani = GetComponent<Animator>();

    }

    void Update()
    {

    }

    public void _Destination(GameObject obj)
    {
        ani.SetBool("IsWaking", true);
        // The destination is taken once, so the agent does not follow the object if it moves
        // afterwards.
        agent.SetDestination(obj.transform.position);
    }
}
