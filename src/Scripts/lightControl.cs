/*
 * Chooses once, at Start, which camera and which background are active, according to timeOfDay,
 * which defaults to Daytime. Each state turns on its own camera and shows one background while
 * hiding the other. The Sunset and Nighttime branches set all three cameras, so every camera and
 * both backgrounds must be assigned.
 */
using System;

using UnityEngine;

[System.Serializable]
public class lightControl : MonoBehaviour
{
	public TimeOfDayState timeOfDay ;
	public Camera mainCameraDay;
	public Camera mainCameraSunset;
    public Camera mainCameraNight;
	public GameObject dayBackground;
	public GameObject nightBackground;
	
	public lightControl()
	{
		this.timeOfDay = TimeOfDayState.Daytime;
	}
			
	public virtual void Start()
	{
		// This branch sets only the day camera, so the sunset and night cameras keep whatever
		// state they had in the scene.
		if (timeOfDay == TimeOfDayState.Daytime)
		{
			mainCameraDay.gameObject.SetActive(true);
			dayBackground.SetActive(true);
			nightBackground.SetActive(false);
		}
		if (timeOfDay == TimeOfDayState.Sunset)
		{
			mainCameraDay.gameObject.SetActive(false);
			mainCameraSunset.gameObject.SetActive(true);
			mainCameraNight.gameObject.SetActive(false);
			dayBackground.SetActive(true);
			nightBackground.SetActive(false);
		}
		if (timeOfDay == TimeOfDayState.Nighttime)
		{
			mainCameraDay.gameObject.SetActive(false);
			mainCameraSunset.gameObject.SetActive(false);
			mainCameraNight.gameObject.SetActive(true);
			dayBackground.SetActive(false);
			nightBackground.SetActive(true);
		}
	}
	
	public virtual void Update()
	{
		
	}
}
