/*
 * Prints a message when onTriggerEnter or onCollisionEnter is called; Start and Update do nothing.
 */
using System;

using UnityEngine;

[System.Serializable]
public class hitBoxBody : MonoBehaviour
{
	public virtual void Start()
	{
		
	}
	
	public virtual void Update()
	{
		
	}
	
	public virtual void onTriggerEnter()
	{
		print("Trigger just got hit!");
	}
	
	public virtual void onCollisionEnter()
	{
		print ("I just got hit!");
	}
}
