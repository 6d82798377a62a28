/*
 * Declares a serializable Unity component whose constructor and Main have empty bodies.
 */
using System;
using UnityEngine;

[Serializable]
public class FastBloom : MonoBehaviour 
{
	public FastBloom()
	{
	}
	
	public virtual void Main()
	{
	}
	
}
