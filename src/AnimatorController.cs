/*
 * On a collision with an object tagged Enemy, this script shows the Fade object and hides it again
 * three seconds later using a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimatorController : MonoBehaviour 
{
    public GameObject Fade;


    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Enemy")         
        {
            Fade.SetActive(true);
            // Each hit starts its own coroutine, so an earlier coroutine can hide Fade sooner than
            // three seconds after a later hit.
            StartCoroutine(Wait());
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(3);
        Fade.SetActive(false);
    }
}
