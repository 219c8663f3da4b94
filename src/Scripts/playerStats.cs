/*
 * Tracks hit points and spell points, each starting at 30 with a maximum of 30. Each change is
 * clamped and sets the status-bar flag on the gameControl of the same object.
 */
using System;

using UnityEngine;

[System.Serializable]
public class playerStats : MonoBehaviour
{
	public int hitPointsMax ;
	public int spellPointsMax ;
	public int hitPoints ;
	public int spellPoints ;
	
	public playerStats()
	{
		this.hitPointsMax = 30;
		this.spellPointsMax = 30;
		this.hitPoints = 30;
		this.spellPoints = 30;
	}
			
	public virtual void Start()
	{
		
	}
	
	public virtual void Update()
	{
		
	}
	
	public virtual void ChangeHitPoints(int amount)
	{
		// Example: 25 hit points with amount 10 clamps to 30, and amount -40 clamps to 0; negative
		// amounts lower the value.
		hitPoints = Mathf.Clamp(hitPoints + amount, 0, hitPointsMax);
		((gameControl)this.GetComponent(typeof(gameControl))).updateStatusBar = 1;
	}
	
	public virtual void ChangeSpellPoints(int amount)
	{
		spellPoints = Mathf.Clamp(spellPoints + amount, 0, spellPointsMax);
		((gameControl)this.GetComponent(typeof(gameControl))).updateStatusBar = 1;
	}
}
