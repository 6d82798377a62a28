using UnityEngine;

/// <summary>
/// Holds no logic, since both of its Unity callbacks are empty.
/// </summary>
public class EffectsCollection : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
