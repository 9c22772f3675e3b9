// Replacement for the GoKit tween library's GoTween, written from its callers: one tween of a
// target, whose start values are read when it begins.
using System;
using System.Reflection;
using UnityEngine;

public class GoTween : AbstractGoTween
{
	readonly object target;
	readonly float duration;
	readonly GoTweenConfig config;
	Vector3[] starts;
	float elapsed;

	public GoTween(object target, float duration, GoTweenConfig config)
	{
		this.target = target;
		this.duration = duration;
		this.config = config;
	}

	internal override bool Targets(object other)
	{
		return ReferenceEquals(target, other);
	}

	internal override float Advance(float seconds)
	{
		if (starts == null)
		{
			starts = config.changes.ConvertAll(Read).ToArray();
		}
		elapsed += seconds;
		float t = duration > 0f ? Math.Min(elapsed / duration, 1f) : 1f;
		float eased = Ease(config.easeType, t);
		for (int i = 0; i < starts.Length; i++)
		{
			GoTweenConfig.Change change = config.changes[i];
			Vector3 end = change.relative ? starts[i] + change.end : change.end;
			Write(change, Vector3.LerpUnclamped(starts[i], end, eased));
		}
		if (config.updated != null)
		{
			config.updated(this);
		}
		if (t < 1f)
		{
			return 0f;
		}
		isComplete = true;
		if (config.completed != null)
		{
			config.completed(this);
		}
		return elapsed - duration;
	}

	Vector3 Read(GoTweenConfig.Change change)
	{
		Transform transform = target as Transform;
		switch (change.kind)
		{
			case "euler":
				return transform.localRotation.eulerAngles;
			case "scale":
				return transform.localScale;
			default:
				return new Vector3(Convert.ToSingle(Property(change).GetValue(target)), 0f, 0f);
		}
	}

	void Write(GoTweenConfig.Change change, Vector3 value)
	{
		Transform transform = target as Transform;
		switch (change.kind)
		{
			case "euler":
				transform.localRotation = Quaternion.Euler(value);
				break;
			case "scale":
				transform.localScale = value;
				break;
			default:
				Property(change).SetValue(target, value.x);
				break;
		}
	}

	PropertyInfo Property(GoTweenConfig.Change change)
	{
		return target.GetType().GetProperty(change.property, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
	}

	static float Ease(GoEaseType easeType, float t)
	{
		switch (easeType)
		{
			case GoEaseType.QuadOut:
				return 1f - (1f - t) * (1f - t);
			case GoEaseType.QuadInOut:
				return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case GoEaseType.BackEaseOut:
				// The overshoot is 1.7 here, a little under the 1.70158 of the Penner back ease
				// that GoKit uses.
				float overshoot = 1.7f;
				float u = t - 1f;
				return 1f + (overshoot + 1f) * u * u * u + overshoot * u * u;
			case GoEaseType.ElasticPunch:
				return t >= 1f ? 0f : Mathf.Sin(t * Mathf.PI * 3f) * (1f - t);
			default:
				return t;
		}
	}
}
