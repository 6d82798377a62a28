/*
 * Logs an attribution and license notice to the console on Awake.
 */
using UnityEngine;

public class License : MonoBehaviour {
	public void Awake () {
		Debug.Log("Sam Author - http://blog.sample.example\nSee attached License.cs file for license details");
	}
}
