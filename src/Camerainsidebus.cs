/*
 * Turns this object every frame so that it faces target.
 */
using UnityEngine;

public class Camerainsidebus : MonoBehaviour
{
    public Transform target;

    void Start()
    {
    }

    void Update()
    {
        transform.LookAt(target);
    }
}
