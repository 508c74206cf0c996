// Stand-in for the outside SmoothFollow2 camera script, written from its callers: it follows its target
// from behind and above with damping and looks at it.
using UnityEngine;

public class SmoothFollow2 : MonoBehaviour
{
	public Transform target;
	public float distance = 10f;
	public float height = 5f;
	public float damping = 3f;

	void LateUpdate()
	{
		if (!target)
			return;
		Vector3 wanted = target.position + target.rotation * new Vector3(0, 0, -distance) + Vector3.up * height;
		transform.position = Vector3.Lerp(transform.position, wanted, Time.deltaTime * damping);
		transform.LookAt(target);
	}
}
