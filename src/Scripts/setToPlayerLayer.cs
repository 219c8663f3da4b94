/*
 * Puts this object's renderer on the Character sorting layer once, at Start.
 */
using System;

using UnityEngine;

[System.Serializable]
public class setToPlayerLayer : MonoBehaviour
{
	public virtual void Start()
	{
		this.renderer.sortingLayerName = "Character";
	}
	
	public virtual void Update()
	{
		
	}
}
