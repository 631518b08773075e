// Stand-in for the iTween animation plug-in: ValueTo runs on the target object in the frame loop
// and sends onstart, onupdate (the value) and oncomplete to it by SendMessage; easeType linear or
// easeInOutCubic.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	private float _from;
	private float _to;
	private float _time;
	private float _delay;
	private float _elapsed;
	private bool _cubic;
	private bool _started;
	private string _onStart;
	private string _onUpdate;
	private string _onComplete;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween>();
		tween._from = Convert.ToSingle(args["from"]);
		tween._to = Convert.ToSingle(args["to"]);
		tween._time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		tween._delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		// Any other easeType, or none, runs linear here. iTween itself offers many curves and
		// defaults to easeOutExpo.
		tween._cubic = "easeInOutCubic".Equals(args["easeType"]);
		tween._onStart = args["onstart"] as string;
		tween._onUpdate = args["onupdate"] as string;
		tween._onComplete = args["oncomplete"] as string;
	}

	void Update()
	{
		if (_delay > 0f)
		{
			_delay -= Time.deltaTime;
			return;
		}
		if (!_started)
		{
			_started = true;
			if (_onStart != null)
				SendMessage(_onStart);
		}
		_elapsed += Time.deltaTime;
		float t = _time > 0f ? Math.Min(1f, _elapsed / _time) : 1f;
		float eased = _cubic ? (t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow(-2f * t + 2f, 3) / 2f) : t;
		float value = t >= 1f ? _to : _from + (_to - _from) * eased;
		if (_onUpdate != null)
			SendMessage(_onUpdate, value);
		if (t >= 1f)
		{
			Destroy(this);
			if (_onComplete != null)
				SendMessage(_onComplete);
		}
	}
}
