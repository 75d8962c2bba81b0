/*
 * Flags enum giving each mission its own bit, so several combine with bitwise OR.
 */
using UnityEngine;

[System.Flags] 
public enum CompletedMissions 
{ 
	None = 0, 
	Mission1 = 1 << 0, 
	Mission2 = 1 << 1, 
	Mission3 = 1 << 2 
};
