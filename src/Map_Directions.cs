/*
 * Declares the four serializable map directions, numbered 0 to 3 in order.
 */
using UnityEngine;

	[System.Serializable]
	public enum Map_Directions{
		UP,DOWN,RIGHT,LEFT
}
