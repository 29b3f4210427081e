// Stand-in for the iTween plug-in (not the real plug-in): tweens of position, scale, alpha and a
// plain value that change every frame on scaled time and end exactly on the target, with delay,
// islocal, onupdate and oncomplete. Keys are case-insensitive; a new tween of the same kind on an
// object replaces the one running there.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween
{
	/// <summary>
	/// Only a few of iTween's ease names exist here, and Tick applies none of them.
	/// </summary>
	public enum EaseType { linear, spring, easeInBack, easeOutBack, easeInOutBounce, easeOutElastic }

	enum Kind { Move, Scale, Fade, Value }

	readonly GameObject target;
	readonly Kind kind;
	readonly bool local;
	readonly float delay, duration;
	readonly Vector3 from, to;
	readonly string onUpdate, onComplete;
	readonly object onCompleteParams;
	readonly GameObject onUpdateTarget, onCompleteTarget;
	float elapsed;

	static readonly List<iTween> running = new List<iTween>();

	static iTween()
	{
		Engine.frameHooks.Add(Tick);
		Engine.resetHooks.Add(running.Clear);
	}

	iTween(GameObject target, Kind kind, Hashtable args, Vector3 from, Vector3 to)
	{
		this.target = target; this.kind = kind; this.from = from; this.to = to;
		local = Get(args, "islocal", false);
		delay = Get(args, "delay", 0f);
		duration = Get(args, "time", 1f);
		onUpdate = Get<string>(args, "onupdate", null);
		onComplete = Get<string>(args, "oncomplete", null);
		onCompleteParams = Get<object>(args, "oncompleteparams", null);
		onUpdateTarget = Get(args, "onupdatetarget", target);
		onCompleteTarget = Get(args, "oncompletetarget", target);
		running.RemoveAll(t => t.target == target && t.kind == kind);
		running.Add(this);
	}

	public static Hashtable Hash(params object[] args)
	{
		var table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	static T Get<T>(Hashtable args, string key, T fallback)
	{
		if (!args.ContainsKey(key)) return fallback;
		object v = args[key];
		if (typeof(T) == typeof(float)) return (T)(object)Convert.ToSingle(v);
		return v is T t ? t : fallback;
	}

	static Vector3 Pick(Hashtable args, Vector3 current)
	{
		return new Vector3(Get(args, "x", current.x), Get(args, "y", current.y), Get(args, "z", current.z));
	}

	static Vector3 Position(GameObject go, Hashtable args) { return Get(args, "islocal", false) ? go.transform.localPosition : go.transform.position; }

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Vector3 start = Position(target, args);
		new iTween(target, Kind.Move, args, start, Pick(args, start));
	}

	public static void MoveFrom(GameObject target, Hashtable args)
	{
		Vector3 end = Position(target, args);
		var tween = new iTween(target, Kind.Move, args, Pick(args, end), end);
		tween.Apply(tween.from);
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Vector3 start = target.transform.localScale;
		new iTween(target, Kind.Scale, args, start, Pick(args, start));
	}

	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Vector3 end = target.transform.localScale;
		var tween = new iTween(target, Kind.Scale, args, Pick(args, end), end);
		tween.Apply(tween.from);
	}

	/// <summary>Fades the alpha of the object's renderers to "a" (or "alpha").</summary>
	public static void FadeTo(GameObject target, Hashtable args)
	{
		Renderer r = target.GetComponentInChildren<Renderer>();
		float start = r != null ? r.material.color.a : 1f;
		float end = Get(args, "a", Get(args, "alpha", start));
		new iTween(target, Kind.Fade, args, new Vector3(start, 0, 0), new Vector3(end, 0, 0));
	}

	/// <summary>Sends onupdate the value running from "from" to "to".</summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		new iTween(target, Kind.Value, args, new Vector3(Get(args, "from", 0f), 0, 0), new Vector3(Get(args, "to", 0f), 0, 0));
	}

	static void Tick()
	{
		foreach (iTween tween in running.ToArray())
		{
			if (!tween.target) { running.Remove(tween); continue; }
			if (!tween.target.activeInHierarchy) continue;
			tween.elapsed += Time.deltaTime;
			if (tween.elapsed < tween.delay) continue;
			float t = tween.duration <= 0f ? 1f : Mathf.Clamp01((tween.elapsed - tween.delay) / tween.duration);
			// Every tween here runs linearly, and keys such as easetype and looptype are ignored;
			// iTween itself eases with easeOutExpo by default and can loop.
			Vector3 value = t >= 1f ? tween.to : tween.from + (tween.to - tween.from) * t;
			tween.Apply(value);
			if (t < 1f) continue;
			running.Remove(tween);
			if (tween.onComplete != null && tween.onCompleteTarget)
				tween.onCompleteTarget.SendMessage(tween.onComplete, tween.onCompleteParams);
		}
	}

	void Apply(Vector3 value)
	{
		switch (kind)
		{
			case Kind.Move:
				if (local) target.transform.localPosition = value; else target.transform.position = value;
				break;
			case Kind.Scale:
				target.transform.localScale = value;
				break;
			case Kind.Fade:
				foreach (GameObject go in Engine.Subtree(target))
				{
					Renderer r = go.GetComponent<Renderer>();
					if (r == null) continue;
					Color c = r.material.color;
					r.material.color = new Color(c.r, c.g, c.b, value.x);
				}
				break;
			case Kind.Value:
				if (onUpdate != null && onUpdateTarget) onUpdateTarget.SendMessage(onUpdate, value.x);
				break;
		}
	}
}
