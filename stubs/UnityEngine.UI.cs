// Stand-in for the Unity engine (UnityEngine.UI): UI components that hold their values, raise their events as Unity's do
// and mark the screen changed when what they show changes. Nothing is drawn and nothing is laid out.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		Color m_color = Color.white;
		public Color color { get => m_color; set { if (m_color != value) Runtime.Changed(); m_color = value; } }
	}

	public class Text : Graphic
	{
		string m_text = "";
		public string text { get => m_text; set { value ??= ""; if (m_text != value) Runtime.Flipped(this, m_text, () => m_text); m_text = value; } }
		public bool resizeTextForBestFit;
	}

	public class Image : Graphic { }

	public class RawImage : Graphic
	{
		Texture m_texture;
		public Texture texture { get => m_texture; set { if (m_texture != value) Runtime.Changed(); m_texture = value; } }
	}

	/// <summary>The base of the controls: interactable, and events that a copy made by Instantiate gets as its own.</summary>
	public class Selectable : Behaviour
	{
		bool m_interactable = true;
		public bool interactable { get => m_interactable; set { if (m_interactable != value) Runtime.Flipped(this, m_interactable, () => m_interactable); m_interactable = value; } }
		/// <summary>Keyboard focus has no meaning without a keyboard: nothing to do.</summary>
		public void Select() { }

		/// <summary>This control's event. Instantiate copies fields as they are, so a copy first finds the original's event:
		/// it takes its own copy, as Unity copies an event's calls set in the editor (here the builder's links), and a
		/// listener that is a method of a component inside the copied object is rebound to that component's copy.</summary>
		internal T Own<T>(ref T ev) where T : UnityEventBase, new()
		{
			if (ReferenceEquals(ev.owner, this)) return ev;
			var copy = new T { owner = this };
			foreach (var d in ev.calls) copy.calls.Add(Rebind(d, ev.owner));
			return ev = copy;
		}

		Delegate Rebind(Delegate d, Component from)
		{
			if (ReferenceEquals(from, null) || !(d.Target is Component c)) return d;
			Transform a = from.transform, b = transform;
			while (b.name != a.name + "(Clone)" && a.parent != null && b.parent != null) { a = a.parent; b = b.parent; }
			if (b.name != a.name + "(Clone)" || !c.transform.IsChildOf(a)) return d;
			var path = new List<int>();
			for (Transform t = c.transform; t != a; t = t.parent) path.Insert(0, t.GetSiblingIndex());
			foreach (int i in path) { if (i >= b.childCount) return d; b = b.GetChild(i); }
			int k = Array.IndexOf(c.GetComponents<Component>(), c);
			Component[] copies = b.GetComponents<Component>();
			return k < copies.Length && copies[k].GetType() == c.GetType() ? Delegate.CreateDelegate(d.GetType(), copies[k], d.Method) : d;
		}
	}

	public class Button : Selectable
	{
		UnityEvent m_onClick = new UnityEvent();
		public UnityEvent onClick => Own(ref m_onClick);
	}

	public class Toggle : Selectable
	{
		bool m_isOn;
		UnityEvent<bool> m_onValueChanged = new UnityEvent<bool>();
		public UnityEvent<bool> onValueChanged => Own(ref m_onValueChanged);
		/// <summary>A new value raises onValueChanged, as Unity's does.</summary>
		public bool isOn { get => m_isOn; set { if (m_isOn == value) return; m_isOn = value; Runtime.Changed(); onValueChanged.Invoke(value); } }
	}

	public class Slider : Selectable
	{
		float m_value, m_minValue, m_maxValue = 1f;
		UnityEvent<float> m_onValueChanged = new UnityEvent<float>();
		public UnityEvent<float> onValueChanged => Own(ref m_onValueChanged);
		public float minValue { get => m_minValue; set { m_minValue = value; Set(m_value); } }
		public float maxValue { get => m_maxValue; set { m_maxValue = value; Set(m_value); } }
		/// <summary>Clamped to [minValue, maxValue]; a new value raises onValueChanged.</summary>
		public float value { get => m_value; set => Set(value); }
		void Set(float v)
		{
			v = Mathf.Clamp(v, m_minValue, m_maxValue);
			if (v == m_value) return;
			m_value = v;
			Runtime.Changed();
			onValueChanged.Invoke(v);
		}
	}

	public class InputField : Selectable
	{
		string m_text = "";
		UnityEvent<string> m_onValueChanged = new UnityEvent<string>(), m_onEndEdit = new UnityEvent<string>();
		public UnityEvent<string> onValueChanged => Own(ref m_onValueChanged);
		/// <summary>Raised when the user ends typing (the host's "type").</summary>
		public UnityEvent<string> onEndEdit => Own(ref m_onEndEdit);
		/// <summary>A new text raises onValueChanged, as Unity's does.</summary>
		public string text { get => m_text; set { value ??= ""; if (m_text == value) return; m_text = value; Runtime.Changed(); onValueChanged.Invoke(value); } }
	}

	/// <summary>Sizes for a layout that is not computed here: values only.</summary>
	public class LayoutElement : Behaviour { public float minWidth = -1f, minHeight = -1f, preferredWidth = -1f; }
	public class HorizontalOrVerticalLayoutGroup : Behaviour { public float spacing; }
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
}
