using UnityEngine;

/// <summary>
/// Lays its active children out in a row, cellWidth apart, centred on itself.
/// </summary>
public class UICenterableGrid : MonoBehaviour
{
	public float cellWidth = 100f;

	public void Reposition()
	{
		int active = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			active += transform.GetChild(i).gameObject.activeSelf ? 1 : 0;
		}
		float x = -cellWidth * (active - 1) / 2f;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				child.localPosition = new Vector3(x, 0f, 0f);
				x += cellWidth;
			}
		}
	}
}
