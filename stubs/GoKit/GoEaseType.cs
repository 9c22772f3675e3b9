// Replacement for the GoKit tween library's GoEaseType, written from its callers.
public enum GoEaseType
{
	Linear,
	QuadOut,
	QuadInOut,
	BackEaseOut,
	ElasticPunch
}
