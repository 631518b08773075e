// Stand-in for the NGUI interface kit's widgets: UIWidget, UILabel, UISprite, UIPanel, UIButton,
// UIAnchor and EventDelegate. They hold what the scripts set; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		Top,
		Center
	}

	public float alpha = 1f;
	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
	public bool applyGradient;
	public Color gradientTop = Color.white;
	public Color gradientBottom = Color.white;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
	public float fillAmount = 1f;
}

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
}

public class UIAnchor : MonoBehaviour
{
	public enum Side
	{
		TopLeft
	}

	public Side side;
	public Vector2 relativeOffset;
}

/// <summary>A tap runs onClick while the button is enabled.</summary>
public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;
	public Color defaultColor = Color.white;
	public bool isEnabled = true;

	/// <summary>Gives the button's widget its default colour.</summary>
	public void UpdateColor(bool instant)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null)
			w.color = defaultColor;
	}

	void OnClick()
	{
		if (isEnabled)
			EventDelegate.Execute(onClick);
	}
}

/// <summary>A callback, or a script and the name of one of its methods.</summary>
public class EventDelegate
{
	public delegate void Callback();

	private readonly Callback _callback;
	private readonly MonoBehaviour _target;
	private readonly string _methodName;

	public EventDelegate(Callback call)
	{
		_callback = call;
	}

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		_target = target;
		_methodName = methodName;
	}

	public void Execute()
	{
		if (_callback != null)
			_callback();
		else if (_target != null)
			Engine.Invoke(_target, _methodName);
	}

	/// <summary>Adds the delegate unless one for the same callback, or script and method, is there.</summary>
	public static void Add(List<EventDelegate> list, EventDelegate del)
	{
		if (!list.Exists(d => d._callback == del._callback && d._target == del._target && d._methodName == del._methodName))
			list.Add(del);
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray())
			d.Execute();
	}
}
