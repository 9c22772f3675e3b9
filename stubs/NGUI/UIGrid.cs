// Replacement for the NGUI UI library's UIGrid, written from its callers: the active children in a
// row, cellWidth apart.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public bool repositionNow;

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		int x = 0;
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.GetChild(i);
			if (child.gameObject.activeSelf)
			{
				child.localPosition = new Vector3(cellWidth * x++, 0f, child.localPosition.z);
			}
		}
	}

	/// <summary>The flag is whether the children glide to their places; here they jump.</summary>
	public void Reposition(bool animate)
	{
		Reposition();
	}
}
