/*
 * Each Empty call hides one item, the last active entry of content found by scanning from the end;
 * nothing happens when none is active.
 */
using System.Collections.Generic;
using UnityEngine;

public class EmptyContainer : MonoBehaviour
{
	public List<Transform> content;

	public void Empty()
	{
		for (int i = content.Count - 1; i >= 0; i--)
		{
			if (content[i].gameObject.activeSelf)
			{
				content[i].gameObject.SetActive(false);
				break;
			}
		}
	}
}
