// Stand-in for the Unity engine: objects, game objects, components and the transform hierarchy.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A destroyed object reads as null and false, as in the engine.</summary>
	public class Object
	{
		string objectName;
		internal bool destroyed;
		public virtual string name { get => objectName; set => objectName = value; }
		internal virtual bool Alive => !destroyed;

		public static implicit operator bool(Object o) => o is not null && o.Alive;
		public static bool operator ==(Object a, Object b) => !a || !b ? !a && !b : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object other && this == other;
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		/// <summary>Copies a game object with its components and children, as a root object.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a game object can be copied in this stub; anything else fails the cast, unlike
			// Unity, which also copies a component with its object.
			GameObject copy = ((GameObject)original).Copy(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeInHierarchy) EngineLoop.Activate(copy);
			return copy;
		}

		/// <summary>Removes the object at the end of the frame.</summary>
		public static void Destroy(Object o) => EngineLoop.pendingDestroy.Add(o);

		internal Object ShallowCopy() => (Object)MemberwiseClone();
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool active = true;
		public string tag { get; set; } = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			Type t = types.FirstOrDefault(c => typeof(Transform).IsAssignableFrom(c)) ?? typeof(Transform);
			transform = (Transform)Attach(t);
			foreach (Type c in types.Where(c => c != t)) AddComponent(c);
			EngineLoop.objects.Add(this);
		}

		GameObject() { }

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value)
		{
			bool before = activeInHierarchy;
			active = value;
			if (!before && activeInHierarchy) EngineLoop.Activate(this);
			else if (before && !activeInHierarchy) EngineLoop.Deactivate(this);
		}

		/// <summary>
		/// The name is matched whole, unlike Unity, which reads a name containing '/' as a
		/// hierarchy path.
		/// </summary>
		public static GameObject Find(string name) => EngineLoop.objects.FirstOrDefault(o => o && o.activeInHierarchy && o.name == name);
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) => EngineLoop.objects.FirstOrDefault(o => o && o.activeInHierarchy && o.tag == tag);

		Component Attach(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type t)
		{
			Component c = Attach(t);
			if (c is Behaviour b && activeInHierarchy && !EngineLoop.loading) EngineLoop.Wake(b);
			return c;
		}

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
		public Component GetComponent(Type t) => components.FirstOrDefault(c => c && t.IsInstanceOfType(c));
		public Component GetComponent(string type) => components.FirstOrDefault(c => c && c.GetType().Name == type);
		public Component[] GetComponents(Type t) => components.Where(c => c && t.IsInstanceOfType(c)).ToArray();
		public Component GetComponentInParent(Type t)
		{
			for (Transform p = transform; p; p = p.parent)
				if (p.gameObject.GetComponent(t) is Component c && c.gameObject.activeInHierarchy) return c;
			return null;
		}

		/// <summary>Calls the named method, public or not, on every script of this object.</summary>
		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray()) EngineLoop.Send(m, methodName, value);
		}

		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject { name = name, tag = tag, active = active };
			foreach (Component c in components.Where(c => c))
			{
				Component k = (Component)c.ShallowCopy();
				k.gameObject = copy;
				k.OnCopied();
				copy.components.Add(k);
			}
			copy.transform = (Transform)copy.components[0];
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			EngineLoop.objects.Add(copy);
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal override bool Alive => !destroyed && gameObject;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public Transform transform => gameObject.transform;
		public AudioSource audio => GetComponent<AudioSource>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Animation animation => GetComponent<Animation>();
		public Collider collider => GetComponent<Collider>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public Component GetComponent(Type t) => gameObject.GetComponent(t);
		public Component GetComponent(string type) => gameObject.GetComponent(type);
		internal virtual void OnCopied() { }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awakened, started, live;
		public bool enabled
		{
			get => isEnabled;
			set
			{
				isEnabled = value;
				if (!value) live = false;
				else if (gameObject.activeInHierarchy && !EngineLoop.loading) EngineLoop.Wake(this);
			}
		}
		public bool isActiveAndEnabled => isEnabled && Alive && gameObject.activeInHierarchy;
		internal override void OnCopied() { awakened = started = live = false; }
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>Calls the named method after the given seconds of scaled time.</summary>
		public void Invoke(string methodName, float time) => EngineLoop.invokes.Add((this, methodName, Time.timeSinceLevelLoad + time));
	}

	/// <summary>Position and rotation relative to the parent; children move and turn with it.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get => parentTransform is null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
			set => localPosition = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
		}

		public Quaternion rotation
		{
			get => parentTransform is null ? localRotation : parentTransform.rotation * localRotation;
			set => localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }

		/// <summary>
		/// Only direct children are matched, by whole name, unlike Unity, which also takes a '/'
		/// path.
		/// </summary>
		public Transform Find(string name) => children.FirstOrDefault(c => c && c.name == name);
		public Transform FindChild(string name) => Find(name);
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position, Vector3.up);

		internal override void OnCopied()
		{
			parentTransform = null;
			children = new List<Transform>();
		}
	}

	public class RectTransform : Transform
	{
		public Rect rect { get; set; }
	}
}
