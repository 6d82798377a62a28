/*
 * Destroys its own GameObject when it collides with an object tagged Spinner.
 */
using UnityEngine;

public class DestroyCube : MonoBehaviour
{
    public DestroyCube()
    {
    }

    void Start()
    {
    }

    void Update()
    {

    }
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Spinner")
        {
            Destroy(gameObject);
        }
    }
}
