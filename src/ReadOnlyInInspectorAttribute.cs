using System;

/// <summary>
/// Shows a field read-only in the inspector.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class ReadOnlyInInspectorAttribute : Attribute
{
}
