/*
 * Plain serializable container for six float settings covering wheel torque and friction.
 */
using UnityEngine;

[System.Serializable]
public class WheelSettings {
	public float mTorque;
	public float mExtremumSlip;
	public float mExtremumValue;
	public float mAsymptoteSlip;
	public float mAsymptoteValue;
	public float mStiffness;
}
