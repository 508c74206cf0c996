/*
 * Lists the serializable animation states, numbered from 0 in the order declared.
 */
using UnityEngine;

[System.Serializable]
public enum AnimStates{
	IDLE,
	EATING,
	WALK,
	REST,
	SPRINGBOK,
	JUMP,
	RUN_FAST
}
