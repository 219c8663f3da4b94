/*
 * Applies damage through the sibling playerStats and marks the player dead when hit points reach
 * exactly zero.
 */
using System;

using UnityEngine;

[System.Serializable]
public class PlayerMovement : MonoBehaviour
{
	public bool isDead ;
	
	public PlayerMovement()
	{
		this.isDead = false;
	}
	
	public virtual void GotHit(float damage)
	{
		playerStats stats = (playerStats)this.GetComponent(typeof(playerStats));
		stats.ChangeHitPoints(-(int)damage);
		if (stats.hitPoints == 0)
		{
			isDead = true;
		}
	}
}
