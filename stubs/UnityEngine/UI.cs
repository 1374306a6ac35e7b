// Stands in for the Unity engine's UI: UnityEngine.Events (UnityEvent), UnityEngine.EventSystems (pointer events),
// RectTransform and UnityEngine.UI (Text, Image, Button, ScrollRect, InputField, Dropdown, CanvasScaler).
// The widgets keep their state; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[Serializable]
	public abstract class UnityEventBase
	{
		[NonSerialized] internal List<Delegate> m_Calls = new List<Delegate>();

		// The copy Instantiate makes: listeners that are methods of objects inside the copied hierarchy call the copies.
		internal UnityEventBase CloneWith(Func<object, object> remap)
		{
			var copy = (UnityEventBase)MemberwiseClone();
			copy.m_Calls = m_Calls.ConvertAll(d => { var t = remap(d.Target); return t == d.Target ? d : Delegate.CreateDelegate(d.GetType(), t, d.Method); });
			return copy;
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { m_Calls.Add(call); }
		public void Invoke() { foreach (UnityAction c in m_Calls.ToArray()) c(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { m_Calls.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in m_Calls.ToArray()) c(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }

	public abstract class UIBehaviour : MonoBehaviour { }
	public class EventSystem : UIBehaviour { }

	public class PointerEventData
	{
		/// <summary>
		/// The event system argument is ignored in this stub, while Unity's event data keeps it for
		/// later lookups such as the selected object.
		/// </summary>
		public PointerEventData(EventSystem eventSystem) { }
		public List<GameObject> hovered = new List<GameObject>();
		public Vector2 position { get; set; }
	}
}

namespace UnityEngine
{
	// A 100 x 100 rectangle centred on the object (there is no layout here).
	public sealed class RectTransform : Transform
	{
		// Bottom-left, top-left, top-right, bottom-right, in world space.
		public void GetWorldCorners(Vector3[] fourCornersArray)
		{
			float x0 = -50, y0 = -50, x1 = 50, y1 = 50;
			fourCornersArray[0] = TransformPoint(new Vector3(x0, y0, 0)); fourCornersArray[1] = TransformPoint(new Vector3(x0, y1, 0));
			fourCornersArray[2] = TransformPoint(new Vector3(x1, y1, 0)); fourCornersArray[3] = TransformPoint(new Vector3(x1, y0, 0));
		}
	}
}

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		static Material s_Default;
		[SerializeField] Material m_Material;
		[SerializeField] Color m_Color = Color.white;
		public Color color { get { return m_Color; } set { m_Color = value; } }
		// The material set, else the shared default one (never null, as in Unity).
		public Material material { get { return m_Material ?? (s_Default ?? (s_Default = new Material(Shader.Find("UI/Default")))); } set { m_Material = value; } }
	}

	public class Text : Graphic
	{
		[SerializeField] string m_Text = "";
		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}

	public class Image : Graphic
	{
		[SerializeField] Sprite m_Sprite;
		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
	}

	[RequireComponent(typeof(RectTransform))]
	public class Selectable : UIBehaviour
	{
		[SerializeField] bool m_Interactable = true;
		/// <summary>
		/// Setting this only stores the flag in this stub; Unity also deselects the object when it
		/// turns non-interactable and refreshes its transition state.
		/// </summary>
		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
	}

	public class Button : Selectable
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }
	}

	// Keeps its normalized positions (vertical 1 = top, horizontal 0 = left edge shown).
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour
	{
		[SerializeField] float m_Horizontal, m_Vertical = 1f;
		public float horizontalNormalizedPosition { get { return m_Horizontal; } set { m_Horizontal = value; } }
		public float verticalNormalizedPosition { get { return m_Vertical; } set { m_Vertical = value; } }
		/// <summary>
		/// Both drag handlers have empty bodies in this stub, unlike Unity, which records the drag
		/// start and content position on a left-button begin and clears its dragging flag on end.
		/// </summary>
		public virtual void OnBeginDrag(PointerEventData eventData) { }
		public virtual void OnEndDrag(PointerEventData eventData) { }
	}

	public class InputField : Selectable
	{
		[SerializeField] string m_Text = "";
		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}

	// The chosen option's index, kept within the options; a new value raises onValueChanged.
	public class Dropdown : Selectable
	{
		[Serializable]
		public class OptionData
		{
			public string text;
			public OptionData(string text) { this.text = text; }
		}
		[Serializable] public class DropdownEvent : UnityEvent<int> { }
		[SerializeField] List<OptionData> m_Options = new List<OptionData>();
		[SerializeField] int m_Value;
		[SerializeField] DropdownEvent m_OnValueChanged = new DropdownEvent();
		public List<OptionData> options { get { return m_Options; } set { m_Options = value; } }
		public DropdownEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }
		public int value
		{
			get { return m_Value; }
			set
			{
				int v = Math.Max(0, Math.Min(value, m_Options.Count - 1));
				if (v == m_Value) return;
				m_Value = v;
				m_OnValueChanged.Invoke(v);
			}
		}
	}

	public class CanvasScaler : UIBehaviour
	{
		public Vector2 referenceResolution { get; set; } = new Vector2(800, 600);
	}
}
