// Stand-in for the Unity engine: events, UI controls and event triggers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class UnityEvent
	{
		readonly List<Action> calls = new List<Action>();
		public void AddListener(Action call) => calls.Add(call);
		public void Invoke() { foreach (Action c in calls.ToArray()) c(); }
	}

	public class UnityEvent<T>
	{
		readonly List<Action<T>> calls = new List<Action<T>>();
		public void AddListener(Action<T> call) => calls.Add(call);
		public void Invoke(T arg) { foreach (Action<T> c in calls.ToArray()) c(arg); }
	}
}

namespace UnityEngine.UI
{
	public class Selectable : Behaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		public UnityEvent onClick { get; } = new UnityEvent();
	}

	/// <summary>Raises onValueChanged when isOn changes.</summary>
	public class Toggle : Selectable
	{
		bool on;
		public UnityEvent<bool> onValueChanged { get; } = new UnityEvent<bool>();
		public bool isOn
		{
			get => on;
			set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
		}
	}

	/// <summary>Raises onValueChanged when the value changes.</summary>
	public class Slider : Selectable
	{
		float current;
		public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();
		public float value
		{
			get => current;
			// The value is kept unclamped, unlike Unity, which clamps it to the slider's minimum
			// and maximum.
			set { if (current == value) return; current = value; onValueChanged.Invoke(value); }
		}
	}

	public class Text : Behaviour
	{
		public string text { get; set; } = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite { get; set; }
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData { }
	public class PointerEventData : BaseEventData { }

	public interface IDragHandler
	{
		void OnDrag(PointerEventData eventData);
	}

	public enum EventTriggerType { PointerDown = 2, PointerUp = 3 }

	public class EventTrigger : Behaviour
	{
		public class TriggerEvent : UnityEvent<BaseEventData> { }

		public class Entry
		{
			public EventTriggerType eventID;
			public TriggerEvent callback = new TriggerEvent();
		}

		public List<Entry> delegates = new List<Entry>();
	}
}
