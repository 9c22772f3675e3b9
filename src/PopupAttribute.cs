using System;

/// <summary>
/// Shows a field in the inspector as a drop-down of the options.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class PopupAttribute : Attribute
{
	public readonly object[] options;

	public PopupAttribute(object[] options)
	{
		this.options = options;
	}
}
