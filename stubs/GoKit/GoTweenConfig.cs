// Replacement for the GoKit tween library's GoTweenConfig, written from its callers: what a tween
// changes (a transform's local Euler angles or scale, or a float property by name), its easing and
// its callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoTweenConfig
{
	internal class Change
	{
		public string kind;
		public string property;
		public Vector3 end;
		public bool relative;
	}

	internal readonly List<Change> changes = new List<Change>();
	internal GoEaseType easeType = GoEaseType.Linear;
	internal Action<AbstractGoTween> updated;
	internal Action<AbstractGoTween> completed;

	public GoTweenConfig floatProp(string propertyName, float endValue, bool isRelative)
	{
		changes.Add(new Change { kind = "float", property = propertyName, end = new Vector3(endValue, 0f, 0f), relative = isRelative });
		return this;
	}

	public GoTweenConfig localEulerAngles(Vector3 endValue, bool isRelative)
	{
		changes.Add(new Change { kind = "euler", end = endValue, relative = isRelative });
		return this;
	}

	public GoTweenConfig scale(Vector3 endValue)
	{
		changes.Add(new Change { kind = "scale", end = endValue });
		return this;
	}

	public GoTweenConfig setEaseType(GoEaseType easeType)
	{
		this.easeType = easeType;
		return this;
	}

	public GoTweenConfig onUpdate(Action<AbstractGoTween> onUpdate)
	{
		updated = onUpdate;
		return this;
	}

	public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete)
	{
		completed = onComplete;
		return this;
	}
}
