// Stand-in for the Unity engine's UI, event and event-system types: UI Button, Toggle, InputField, Image, Text,
// UnityEvent, IPointerDownHandler. The host's `press NAME` does what the event system does for a click.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) => listeners.Add(call);
		public void Invoke() { foreach (var l in listeners.ToArray()) l(); }
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) => listeners.Add(call);
		public void Invoke(T0 arg) { foreach (var l in listeners.ToArray()) l(arg); }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour { }

	public class UIBehaviour : MonoBehaviour { }

	public interface IEventSystemHandler { }

	public class PointerEventData
	{
		public Vector2 position;
		/// <summary>
		/// The event system argument is dropped here, while Unity's PointerEventData keeps it as
		/// its current event system.
		/// </summary>
		public PointerEventData(EventSystem eventSystem) { }
	}

	public interface IPointerDownHandler : IEventSystemHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool on;
		public bool isOn {
			get => on;
			set { if (value == on) return; on = value; onValueChanged.Invoke(value); }
		}
	}

	public class InputField : Selectable
	{
		/// <summary>
		/// Setting text here raises no event, while Unity's InputField fires onValueChanged when
		/// its text changes.
		/// </summary>
		public string text = "";
	}

	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public float fillAmount = 1;
	}

	public class Text : Graphic
	{
		public string text = "";
	}
}
