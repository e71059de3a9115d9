// Stand-in for NGUI: event delegates, buttons, click sounds, inputs and popup lists; the OnClick message fires their delegates.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }

	public void Execute() { if (mCallback != null) mCallback(); }

	/// <summary>Replaces every delegate in the list with this one.</summary>
	public static EventDelegate Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		return Add(list, callback);
	}

	/// <summary>Adds the callback unless the list already holds it.</summary>
	public static EventDelegate Add(List<EventDelegate> list, Callback callback)
	{
		EventDelegate del = list.Find(d => d.mCallback == callback);
		if (del == null) list.Add(del = new EventDelegate(callback));
		return del;
	}

	/// <summary>Runs the list by index, so a delegate may change it while it runs.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		for (int i = 0; list != null && i < list.Count; i++) list[i].Execute();
	}
}

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public GameObject tweenTarget;
	public Color defaultColor = Color.white;
	public Color hover = Color.white, pressed = Color.white, disabledColor = Color.grey;

	public State state { get; protected set; }
}

public class UIButton : UIButtonColor
{
	public string normalSprite, hoverSprite, pressedSprite, disabledSprite;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	bool mIsEnabled = true;

	/// <summary>A disabled button also turns its collider off, so it takes no touches.</summary>
	public bool isEnabled
	{
		get { return enabled && mIsEnabled; }
		set
		{
			mIsEnabled = value;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			state = value ? State.Normal : State.Disabled;
		}
	}

	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

public class UIPlaySound : MonoBehaviour
{
	public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, Custom, OnEnable, OnDisable }

	/// <summary>Kept only: there is no sound output.</summary>
	public AudioClip audioClip;
	public Trigger trigger;
}

public class UIInput : MonoBehaviour
{
	public enum InputType { Standard, AutoCorrect, Password }
	public enum KeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }
	public enum OnReturnKey { Default, Submit, NewLine }

	/// <summary>The input whose delegates are running.</summary>
	public static UIInput current;

	public UILabel label;
	public InputType inputType;
	public KeyboardType keyboardType;
	public OnReturnKey onReturnKey;
	public int characterLimit;
	public Color activeTextColor = Color.white, caretColor = Color.white, selectionColor = Color.white;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();

	string mValue = "";

	/// <summary>Setting a new value shows it on the label and fires onChange.</summary>
	public string value
	{
		get { return mValue; }
		set
		{
			if (mValue == value) return;
			mValue = value;
			if (label != null) label.text = value;
			Fire(onChange);
		}
	}

	/// <summary>Fires onSubmit, as the return key does.</summary>
	public void Submit() { Fire(onSubmit); }

	void Fire(List<EventDelegate> list)
	{
		current = this;
		EventDelegate.Execute(list);
		current = null;
	}
}

public class UIPopupList : MonoBehaviour
{
	/// <summary>The list whose onChange is running.</summary>
	public static UIPopupList current;

	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public Object ambigiousFont;
	public UIAtlas atlas;
	public string backgroundSprite, highlightSprite;
	public int fontSize = 16;
	public Color textColor = Color.white, highlightColor = Color.white;

	string mValue;
	GameObject mList;

	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value;
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}

	/// <summary>As NGUI: on start an empty list picks its first item, running onChange.</summary>
	void Start()
	{
		if (string.IsNullOrEmpty(mValue) && items.Count > 0) value = items[0];
	}

	/// <summary>
	/// Opens "Drop-down List" beside the list's object, one child per item named by its index,
	/// holding a label, a collider, a position tween and a button that picks the item.
	/// </summary>
	void OnClick()
	{
		if (!enabled || mList != null) return;
		mList = new GameObject("Drop-down List");
		mList.transform.parent = transform.parent;
		for (int i = 0; i < items.Count; i++)
		{
			var item = new GameObject(i.ToString());
			item.transform.parent = mList.transform;
			item.AddComponent<UILabel>().text = items[i];
			item.AddComponent<BoxCollider>();
			item.AddComponent<TweenPosition>();
			string text = items[i];
			EventDelegate.Add(item.AddComponent<UIButton>().onClick, () => { Destroy(mList); value = text; });
		}
	}
}
