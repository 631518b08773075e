// Stand-in for the NGUI interface kit's tweens: a tween moves its value from `from` to `to` over
// `duration` seconds of real time after `delay`, and runs onFinished when it reaches either end.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float delay;
	public int tweenGroup;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	private float _factor;
	private float _direction = 1f;
	private float _delayLeft;
	private bool _playing;

	/// <summary>0 at `from`, 1 at `to`.</summary>
	public float tweenFactor { get { return _factor; } }

	public void Play()
	{
		Play(true);
	}

	public void Play(bool forward)
	{
		_direction = forward ? 1f : -1f;
		_delayLeft = delay;
		_playing = true;
	}

	public void PlayForward()
	{
		Play(true);
	}

	public void PlayReverse()
	{
		Play(false);
	}

	public void ResetToBeginning()
	{
		_factor = _direction < 0f ? 1f : 0f;
		OnUpdate(_factor);
	}

	void Update()
	{
		if (!_playing)
			return;
		if (_delayLeft > 0f)
		{
			_delayLeft -= Engine.FrameSeconds;
			return;
		}
		_factor = duration > 0f ? Mathf.Clamp(_factor + _direction * Engine.FrameSeconds / duration, 0f, 1f) : (_direction > 0f ? 1f : 0f);
		OnUpdate(_factor);
		if ((_direction > 0f && _factor >= 1f) || (_direction < 0f && _factor <= 0f))
		{
			_playing = false;
			EventDelegate.Execute(onFinished);
		}
	}

	protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor)
	{
		transform.localPosition = Vector3.Lerp(from, to, factor);
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = new Vector3(1, 1, 1);
	public Vector3 to = new Vector3(1, 1, 1);

	protected override void OnUpdate(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}
}

/// <summary>Sets the alpha of the widget or panel on its object.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor)
	{
		float value = from + (to - from) * factor;
		UIWidget w = GetComponent<UIWidget>();
		UIPanel p = GetComponent<UIPanel>();
		if (w != null)
			w.alpha = value;
		else if (p != null)
			p.alpha = value;
	}
}

/// <summary>Moves its object between the places of two transforms.</summary>
public class TweenTransform : UITweener
{
	public Transform from;
	public Transform to;

	protected override void OnUpdate(float factor)
	{
		if (from == null || to == null)
			return;
		transform.position = Vector3.Lerp(from.position, to.position, factor);
		transform.rotation = Quaternion.Lerp(from.rotation, to.rotation, factor);
	}
}
