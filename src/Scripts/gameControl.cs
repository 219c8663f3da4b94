/*
 * Keeps a status-bar refresh flag that LateUpdate steps from 1 to 2, then back to 0 a frame later.
 */
using System;

using UnityEngine;

[System.Serializable]
public class gameControl : MonoBehaviour
{
	public int updateStatusBar ;
	
	public gameControl()
	{
		this.updateStatusBar = 0;
	}
			
	public virtual void Start()
	{
		
	}
	
	public virtual void Update()
	{
		
	}
	
	public virtual void LateUpdate()
	{
		// Tested before 1, so a 1 lasts two frames instead of clearing in one call.
		if (updateStatusBar == 2)
		{
			updateStatusBar = 0;
		}
		if (updateStatusBar == 1)
		{
			updateStatusBar = 2;
		}
	}
}
