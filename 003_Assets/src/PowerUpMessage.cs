/*
 * Carries which power-up the HUD clock shows and the speed of its animation.
 */
using UnityEngine;

public class PowerUpMessage
{
	public PowerUpEnum PowerUp;
	public float AnimationTime;
}
