/*
 * Gives this object parallax by moving its x by moveRate times the camera's x travel. The camera
 * reference point is captured once, after about one second of play, and LateUpdate applies the
 * offset every frame.
 */
using System;

using UnityEngine;

[System.Serializable]
public class parallaxScroll : MonoBehaviour
{
	public float moveRate ;
	public GameObject mainCamera;
	public Vector3 startPos;
	public Vector3 camStartPos;
	public Vector3 lastCamPos;
	public float camPosDif;
	public bool didSet = false;
	public float gameTime = 0f;
	
	public parallaxScroll()
	{
		this.moveRate = 0.5f;
	}
			
	public virtual void Start()
	{
		startPos = this.transform.position;
	}
	
	public virtual void Update()
	{
		if (gameTime < 1)
		{
			gameTime = gameTime + Time.deltaTime;
		}
		if (didSet == false)
		{
			if (gameTime >= 1)
			{
				SetStart();
			}
		}
	}
	
	public virtual void LateUpdate()
	{
		lastCamPos = mainCamera.transform.position;
		camPosDif = lastCamPos.x - camStartPos.x;
		// Example: with moveRate 0.5 and the camera 4 units past camStartPos, the object sits 2
		// units right of startPos.
		var newPos = startPos.x + (camPosDif * moveRate);
		Vector3 temp = this.transform.position;
		temp.x = newPos;
		this.transform.position = temp;
	}
	
	public virtual void SetStart()
	{
		camStartPos = mainCamera.transform.position;
		didSet = true;
	}
}
