/*
 * Lists the three times of day given to lightControl.
 */
using System;

[System.Serializable]
public enum TimeOfDayState
{
	Daytime,
	Sunset,
	Nighttime
}
