// Stand-in for the outside TPCamera camera script, written from its callers: it orbits its target at a
// distance, turned by a dragged touch, and looks at it.
using UnityEngine;

public class TPCamera : MonoBehaviour
{
	public Transform TargetLookAt;
	public float Distance = 10f;
	public float Pitch = 20f;
	public float Yaw = 0f;
	public float DragSpeed = 0.2f;
	Vector2 lastTouch;

	/// <summary>Makes sure a "Main Camera" tagged MainCamera exists, with a TPCamera aimed at "targetLookAt".</summary>
	public static void UseExistingOrCreateNewMainCamera()
	{
		GameObject cam = Camera.main ? Camera.main.gameObject : GameObject.Find("Main Camera");
		if (!cam)
			cam = new GameObject("Main Camera", typeof(Camera));
		cam.name = "Main Camera";
		cam.tag = "MainCamera";
		TPCamera orbit = cam.GetComponent<TPCamera>();
		if (!orbit)
			orbit = cam.AddComponent<TPCamera>();
		GameObject look = GameObject.Find("targetLookAt");
		if (look)
			orbit.TargetLookAt = look.transform;
	}

	void LateUpdate()
	{
		if (!TargetLookAt)
			return;
		foreach (Touch t in Input.touches)
		{
			if (t.phase == TouchPhase.Moved)
			{
				Yaw += (t.position.x - lastTouch.x) * DragSpeed;
				Pitch = Mathf.Clamp(Pitch - (t.position.y - lastTouch.y) * DragSpeed, -10f, 80f);
			}
			lastTouch = t.position;
		}
		transform.position = TargetLookAt.position + Quaternion.Euler(Pitch, Yaw, 0) * new Vector3(0, 0, -Distance);
		transform.LookAt(TargetLookAt);
	}
}
