/*
 * Holds the static flag isSplashDisplay, which starts as false and is shared by all scripts.
 */
using UnityEngine;

public class Constant : MonoBehaviour
{
    public Constant()
    {
    }
    public static bool isSplashDisplay = false;
}
