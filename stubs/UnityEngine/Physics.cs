// Stand-in for the Unity engine: rigidbodies, colliders, collisions and raycasts against boxes.
using System;

namespace UnityEngine
{
	/// <summary>Forces change the velocity by force/mass over the step; the frame loop moves the body. No gravity, no contacts.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public Vector3 centerOfMass;
		public float drag;
		public float mass = 1;
		public void AddRelativeForce(Vector3 force) => AddForce(transform.rotation * force);
		/// <summary>
		/// The position is ignored, so no torque results, unlike Unity, which also turns the body
		/// when the force acts away from its centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position) => AddForce(force);
		void AddForce(Vector3 force)
		{
			if (!isKinematic) velocity += force / mass * Time.deltaTime;
		}
	}

	public class Collider : Component { }

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public struct WheelFrictionCurve
	{
		public float extremumSlip, extremumValue, asymptoteSlip, asymptoteValue, stiffness;
	}

	/// <summary>Keeps what the scripts set; rpm and isGrounded are set by the host.</summary>
	public class WheelCollider : Collider
	{
		public float motorTorque, brakeTorque, steerAngle, rpm;
		public bool isGrounded;
		public WheelFrictionCurve forwardFriction, sidewaysFriction;
	}

	public struct ContactPoint
	{
		public Collider thisCollider { get; set; }
		public Collider otherCollider { get; set; }
		public Vector3 point { get; set; }
	}

	public class Collision
	{
		public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
		public Vector3 relativeVelocity { get; set; }
	}

	public struct Ray
	{
		Vector3 dir;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; dir = direction.normalized; }
		public Vector3 origin { get; set; }
		public Vector3 direction { get => dir; set => dir = value.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public float distance { get; set; }
		public Collider collider { get; set; }
		public Transform transform => collider ? collider.transform : null;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) => Raycast(new Ray(origin, direction), out hitInfo);

		/// <summary>The nearest hit on an active box collider; a box that holds the ray's origin is not hit.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (GameObject o in EngineLoop.objects.ToArray())
			{
				if (!o.activeInHierarchy || !(o.GetComponent<BoxCollider>() is BoxCollider box)) continue;
				Quaternion inverse = Quaternion.Inverse(o.transform.rotation);
				Vector3 p = inverse * (ray.origin - o.transform.position) - box.center, d = inverse * ray.direction;
				float[] po = { p.x, p.y, p.z }, dir = { d.x, d.y, d.z }, half = { Math.Abs(box.size.x) / 2, Math.Abs(box.size.y) / 2, Math.Abs(box.size.z) / 2 };
				float near = 0, far = float.PositiveInfinity;
				bool inside = true;
				for (int i = 0; i < 3; i++)
				{
					inside &= Math.Abs(po[i]) <= half[i];
					if (Math.Abs(dir[i]) < 1e-9f) { if (Math.Abs(po[i]) > half[i]) far = -1; continue; }
					float t1 = (-half[i] - po[i]) / dir[i], t2 = (half[i] - po[i]) / dir[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (inside || near > far || near >= hitInfo.distance) continue;
				hitInfo = new RaycastHit { distance = near, point = ray.origin + ray.direction * near, collider = box };
			}
			return hitInfo.collider;
		}
	}
}
