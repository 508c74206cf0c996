/*
 * Switches a goat between poses and movement based on its distance from the object tagged Player,
 * using the mode set in AnimState. In REST the goat stands up when the player comes within 30
 * units and lies down again beyond 40. In JUMP, within 30 units, it hops along Pos1, Pos2 and Pos3
 * while turning and moving toward targetPoint. The played flag links frames so that each pose
 * change is triggered once, and it is cleared once the player is beyond 50 units.
 */
using UnityEngine;

[System.Serializable]
public class GoatScript : MonoBehaviour {
	public AnimStates AnimState;
	public Transform IdlePos;
	public Transform[] RunWayPoints;
	int NextDest;
	NavMeshAgent agent;
	Transform Player;
	bool Changed;
	public Transform Pos1;
	public Transform Pos2;
	public Transform Pos3;
	Transform targetPoint;
	bool played;
	public GoatScript() {
		targetPoint = Pos1;
	}
	public virtual void Awake() {
		
	}
	
	public virtual void Start() {
		animation.wrapMode = WrapMode.Loop;
		// Update reads Player every frame, so an object tagged Player must exist when Start runs.
		Player = GameObject.FindWithTag("Player").transform;
		NextDest = 0;
		targetPoint = Pos1;
	}
	
	public virtual void Update() {
		float distFromCar = Vector3.Distance(Player.position, transform.position);
		switch (AnimState) {
		case AnimStates.IDLE:
			break;
		case AnimStates.REST:
			// Between 30 and 40 units neither branch fires, so the current pose is kept. Lying
			// down needs played to be true, which only an earlier stand-up sets.
			if (distFromCar > 40 ) {
				if (played ) {
					played = false;
					animation.wrapMode = WrapMode.Once;
					animation.Play("Lie Down");
					animation.PlayQueued("Rest", QueueMode.CompleteOthers, PlayMode.StopAll);
				}
			}
			// Standing up happens once per approach: played stays true until the goat lies down
			// again or the car passes 50 units away.
			if (distFromCar < 30 ) {
				if (!(played )) {
					played = true;
					animation.wrapMode = WrapMode.Once;
					animation.Play("Stand Up");
					animation.PlayQueued("Idle", QueueMode.CompleteOthers, PlayMode.StopAll);
				}
			}
			break;
		case AnimStates.JUMP:
			if (distFromCar < 30 ) {
				played = true;
				// The goat retargets to Pos2 within 2 units of Pos1, and to Pos3 within 2 units of
				// Pos2. Pos3 uses a wider 5-unit radius and only switches to Idle, so targetPoint
				// stays Pos3.
				if (Vector3.Distance (transform.position, Pos1.transform.position) < 2) {
					targetPoint = Pos2.transform;
					animation.Play("Jump");
				}
				else if (Vector3.Distance (transform.position, Pos2.transform.position) < 2) {
					targetPoint = Pos3.transform;
					animation.Play("Jump");
				}
				else if (Vector3.Distance (transform.position, Pos3.transform.position) < 5) {
					animation.Play("Idle");
				}
				// Each frame the Slerp closes deltaTime*1.5 of the remaining turn, and the move
				// covers 18.5 units per second. At 60 fps that is about 0.31 units per frame.
				var targetRotation = Quaternion.LookRotation(targetPoint.position - transform.position, Vector3.up);
				transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 1.5f);
				this.transform.position = Vector3.MoveTowards (transform.position, 
				                                               targetPoint.position, 
				                                               Time.deltaTime*18.5f);
			}
			break;
		}
		// This runs in every state, so the next approach triggers the stand-up again.
		if (distFromCar > 50 ) {
			played = false;
		}
	}
}
