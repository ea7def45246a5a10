// Stand-in for the Unity engine (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems):
// UI components that hold their state, buttons whose clicks a host delivers, pointer events.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	/// <summary>
	/// UI, event and pointer types that hold their state without drawing; listeners run only when
	/// Invoke is called, which Button.Press does for a button that is active, enabled and
	/// interactable.
	/// </summary>
	public delegate void UnityAction();
	public delegate void UnityAction<T0>( T0 arg0 );

	public class UnityEvent
	{
		readonly List<UnityAction> mListeners = new List<UnityAction>();
		public void AddListener( UnityAction call ) { mListeners.Add( call ); }
		public void RemoveListener( UnityAction call ) { mListeners.Remove( call ); }
		public void RemoveAllListeners() { mListeners.Clear(); }
		public void Invoke() { foreach( UnityAction a in mListeners.ToArray() ) a(); }

		/// <summary>A copy for an instantiated object: listeners on copied objects call the copies.</summary>
		internal UnityEvent Copy( Func<object, object> remap )
		{
			UnityEvent e = (UnityEvent)Activator.CreateInstance( GetType() );
			foreach( UnityAction a in mListeners )
			{
				e.mListeners.Add( a.Target == null ? a : (UnityAction)Delegate.CreateDelegate( typeof( UnityAction ), remap( a.Target ), a.Method ) );
			}
			return e;
		}
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> mListeners = new List<UnityAction<T0>>();
		public void AddListener( UnityAction<T0> call ) { mListeners.Add( call ); }
		public void RemoveListener( UnityAction<T0> call ) { mListeners.Remove( call ); }
		public void Invoke( T0 arg ) { foreach( UnityAction<T0> a in mListeners.ToArray() ) a( arg ); }
	}
}

namespace UnityEngine.EventSystems
{
	public class BaseEventData {}
	public class PointerEventData : BaseEventData
	{
		public Vector2 position;
		public Vector2 delta;
		public int pointerId;
		public PointerEventData( EventSystem system ) {}
	}
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current;
	}
	public interface IEventSystemHandler {}
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown( PointerEventData eventData ); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp( PointerEventData eventData ); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit( PointerEventData eventData ); }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter( PointerEventData eventData ); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick( PointerEventData eventData ); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag( PointerEventData eventData ); }
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		public enum Type { Simple, Sliced, Tiled, Filled }
		public Sprite sprite;
		public Sprite overrideSprite;
		public Type type;
		public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01( value ); } }
		float mFillAmount = 1f;
		public Material material;
		/// <summary>
		/// Empty in this stub; Unity sizes the image's RectTransform to its sprite's pixel size.
		/// </summary>
		public void SetNativeSize() {}
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEngine.Events.UnityEvent {}
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		/// <summary>What a tap on the button does: nothing unless it is on screen and enabled.</summary>
		public bool Press()
		{
			if( !isActiveAndEnabled || !interactable ) return false;
			onClick.Invoke();
			return true;
		}
	}

	public class Slider : Selectable
	{
		public float value, minValue, maxValue = 1f;
	}
}
