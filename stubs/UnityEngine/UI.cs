// Stand-in for the Unity engine: UnityEvents and the UI components as data (nothing is drawn).
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveListener(UnityAction call) { calls.Remove(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
		public void RemoveAllListeners() { calls.Clear(); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in calls.ToArray()) a(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		string value = "";
		public string text { get { return value; } set { this.value = value ?? ""; } }
		public int fontSize { get; set; } = 14;
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }
		public float fillAmount { get; set; } = 1f;
	}

	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
		internal override void Cloned() { base.Cloned(); onClick = new ButtonClickedEvent(); }
	}

	/// <summary>Turning a grouped toggle on turns the others of its group off.</summary>
	public class Toggle : Selectable
	{
		bool on;
		ToggleGroup grp;
		public UnityEvent<bool> onValueChanged { get; set; } = new UnityEvent<bool>();
		internal override void Cloned() { base.Cloned(); onValueChanged = new UnityEvent<bool>(); ToggleGroup g = grp; grp = null; group = g; }
		public ToggleGroup group
		{
			get { return grp; }
			set { if (grp != null) grp.toggles.Remove(this); grp = value; if (grp != null) grp.toggles.Add(this); }
		}
		public bool isOn
		{
			get { return on; }
			set
			{
				if (on == value) return;
				on = value;
				if (on && grp != null)
					foreach (Toggle t in grp.toggles.ToArray())
						if (t != this) t.isOn = false;
				onValueChanged.Invoke(on);
			}
		}
	}

	public class ToggleGroup : UIBehaviour
	{
		internal List<Toggle> toggles = new List<Toggle>();
		internal override void Cloned() { base.Cloned(); toggles = new List<Toggle>(); }
		/// <summary>
		/// allowSwitchOff is only stored, so any toggle here can be turned off, leaving a group
		/// with none on. Unity keeps the last one on when switch-off is not allowed.
		/// </summary>
		public bool allowSwitchOff { get; set; }
	}

	public class Slider : Selectable
	{
		float v;
		public float minValue { get; set; } = 0f;
		public float maxValue { get; set; } = 1f;
		/// <summary>
		/// The value is clamped only when it is set, and no event is raised. Unity's Slider also
		/// re-clamps when minValue or maxValue changes and invokes onValueChanged.
		/// </summary>
		public float value { get { return v; } set { v = Mathf.Clamp(value, minValue, maxValue); } }
	}

	public class InputField : Selectable
	{
		string value = "";
		public string text { get { return value; } set { this.value = value ?? ""; } }
	}

	public class ScrollRect : UIBehaviour
	{
		public RectTransform content { get; set; }
		public float verticalNormalizedPosition { get; set; } = 1f;
		public float horizontalNormalizedPosition { get; set; }
	}
}
