/*
 * Plants an anchor where a ray from the first camera meets a touch outside the WinchTgl button,
 * then ties the parent Rigidbody to it with a rope drawn by the LineRenderer. Update spawns the
 * anchor, and each FixedUpdate runs SetPosistions to find bend points, redraws the line and
 * applies force. StartWinch and StopWinch toggle reeling in, while DestroyAnchor or Jump clears
 * the rope so a new anchor can be planted.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Winch : MonoBehaviour
{
	/// <summary>
	/// Force along the rope, used both for reeling in and for holding the rope's length.
	/// </summary>
	public int winchForce = 2000;

	public int liftSpeed = 4;
	/// <summary>
	/// Fire2 adds lowerSpeed/80 to the held length each physics step, so 4 gives 0.05 units per
	/// step.
	/// </summary>
	public float lowerSpeed = 4;

	private Transform anchor;

	private LineRenderer lineRenderer;
	private float lastDistance;
	public GameObject AnchorObj;
	private Rigidbody parentRigidbody;
	private bool AccelerateWinch;

	//Chains
	private Vector3 lastPos;
	private Vector3 anchorPosition;
	private Vector3 anchorOrigin;
	private bool  anchorAssignd;
	 /// <summary>
	 /// Rope points from the winch outward: slot 0 is rewritten with the winch each step, and the
	 /// first arrSize slots are drawn.
	 /// </summary>
	 Vector3[] posLst = new Vector3[1000];
	int arrSize;
	int index;

	//UI input
	private RectTransform WinchTglRect;
	private Vector2 touchPosition = Vector2.zero;
	private int counter;

	// Use this for initialization
	public virtual void Start ()
	{
		lineRenderer = (LineRenderer)gameObject.GetComponent(typeof(LineRenderer));
		parentRigidbody = (Rigidbody)gameObject.GetComponentInParent(typeof(Rigidbody));
		WinchTglRect = (RectTransform)GameObject.Find("WinchTgl").GetComponent(typeof(RectTransform));
	}

	// Update is called once per frame
	public virtual void Update ()
	{
		//Toggle UI
		float x = WinchTglRect.position.x -( WinchTglRect.rect.width *0.5f);
		float y = WinchTglRect.position.y -( WinchTglRect.rect.height*0.5f);
		float width = WinchTglRect.rect.width;
		// Treats the toggle's position as its centre, so touches on the button are not taken as
		// anchor targets.
		Rect winchRect = new Rect (x,y,width,WinchTglRect.rect.height);
		for(int i = 0;i< Input.touchCount;i++){
			if(Input.touches[i].phase == TouchPhase.Began){
				counter++;
				Vector2 touchPos;
				if(counter > 0){
					touchPos = Input.touches[i].position;
					// Keeps only a touch whose fingerId equals touchCount - 1, which is fingerId 0
					// for one finger.
					if(!winchRect.Contains(touchPos))if(Input.touches[i].fingerId == Input.touchCount-1  )touchPosition = Input.touches[i].position;
				}
			}
		}
		// touchPosition stays set until DestroyAnchor or a Jump release clears it.
		if(touchPosition != Vector2.zero && !anchor){
			//build anchor
			Camera[] cams = Camera.allCameras;

			RaycastHit hit = new RaycastHit();
			Ray ray = cams[0].ScreenPointToRay (touchPosition);

			if (Physics.Raycast (ray, out hit)) {
				// A SceneCollider hit plants nothing and touchPosition stays set, so the ray is
				// cast again next frame.
				if(!hit.transform.tag.Equals("SceneCollider")){
					anchor = ((GameObject)Instantiate (AnchorObj, hit.point, Quaternion.identity)).transform;
					lineRenderer.enabled = true;
					lastDistance = Vector3.Distance (anchor.position, transform.position);
				}
			}
		}
	}

	/// <summary>
	/// Makes one raycast per call from posLst[index] toward anchorPosition. An obstacle nearer than
	/// the anchor raises the aim 1.5 units; one farther away turns the previous hit into a bend
	/// point. Hitting the anchor tag sets arrSize to index + 1, so one bend gives 2, and restarts
	/// from the winch.
	/// </summary>
	public virtual void SetPosistions()
	{
		RaycastHit hit = new RaycastHit();
		Vector3 dir = new Vector3();

		posLst [0] = transform.position;

		if (anchor) {
			dir = anchorPosition - posLst [index];

			if (Physics.Raycast (posLst [index], dir, out hit)) {
				if(!hit.transform.tag.Equals("anchor")){

					float playerD = Vector3.Distance (transform.position, hit.point);
					float anchorD = Vector3.Distance (transform.position, anchor.position);

					if(playerD <= anchorD)anchorPosition += (Vector3.up *1.5f);
					else if(playerD > anchorD){
						anchorPosition = anchor.position;
						index++;
						posLst[index] = lastPos;
					}
					lastPos = hit.point + (Vector3.up * 0.1f);
				}
				else{
					arrSize = index+1;
					index = 0;}
			}
		}
	}

	public virtual void FixedUpdate()
	{
		if(anchor)
		{

			// anchorOrigin stays fixed as the drawn rope end, while anchorPosition is the aim
			// point that SetPosistions moves.
			if(!anchorAssignd){
				anchorAssignd = true;
				anchorOrigin = anchor.position;
				anchorPosition = anchor.position;
			}
			SetPosistions ();
			lineRenderer.SetVertexCount (arrSize+1);
			for(int i = 0; i< arrSize; i++){
				lineRenderer.SetPosition (i, posLst[i]);

			}
			lineRenderer.SetPosition (arrSize, anchorOrigin);

			int nodeNr;
			float nodeDistance;
			Vector3 nodeDir;
			// With a bend, pull toward the rope's next point, posLst[1]; otherwise pull straight
			// at the anchor.
			if (arrSize > 1) {
				nodeNr = 1;
				nodeDistance = Vector3.Distance (transform.position, posLst [nodeNr]);
				nodeDir = (posLst [nodeNr] - transform.position).normalized;
			}
			 else {
				nodeNr = 1;
				nodeDistance = Vector3.Distance (transform.position, anchorOrigin);
				nodeDir = (anchorOrigin - transform.position).normalized;
			}

			//Accelerate
			if (AccelerateWinch && parentRigidbody.velocity.magnitude < liftSpeed) {
				parentRigidbody.AddForceAtPosition (nodeDir * winchForce, transform.position);
				lastDistance = Vector3.Distance (anchor.position, transform.position);
			} else {
				// While holding, force is added only when the winch is beyond lastDistance and
				// falling, so the rope stops drops but not rises.
				if (lastDistance < Vector3.Distance (anchor.position, transform.position))if (parentRigidbody.velocity.y < 0)parentRigidbody.AddForceAtPosition (nodeDir * winchForce, transform.position);
			}

			if (Input.GetButton ("Fire2"))
				lastDistance += lowerSpeed/80;
			
			// Releases the rope like DestroyAnchor, but keeps counter and hides the line instead
			// of zeroing its points.
			if(Input.GetButtonDown("Jump")){
				Debug.Log("break");
				touchPosition = Vector2.zero;
				anchorAssignd = false;
				Destroy (anchor.gameObject);
				posLst = new Vector3[1000];
				lineRenderer.enabled = false;
				lastPos = Vector3.zero;
				anchorPosition = Vector3.zero;
				anchorOrigin = Vector3.zero;
				arrSize = 0;
				index = 0;
			}
		}
	}

	public virtual void StartWinch()
	{
		AccelerateWinch = true;
		audio.Play ();
	}

	public virtual void StopWinch()
	{
		AccelerateWinch = false;
		audio.Stop ();
	}
	public virtual void DestroyAnchor()
	{
		touchPosition = Vector2.zero;
		anchorAssignd = false;
		if(anchor)Destroy (anchor.gameObject);
		posLst = new Vector3[1000];
		// Clears arrSize + 1 points, the count that FixedUpdate last set.
		for(int i = 0; i<= arrSize; i++){
			
			lineRenderer.SetPosition (i, Vector3.zero);
		}
		lastPos = Vector3.zero;
		anchorPosition = Vector3.zero;
		anchorOrigin = Vector3.zero;
		arrSize = 0;
		index = 0;
		counter = 0;
	}
}
