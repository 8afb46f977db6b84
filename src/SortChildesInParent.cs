/*
 * Editor tools for arranging direct children: grouping copies by base name, reversing or
 * renumbering checkpoints, and turning children into WayPoint checkpoints ordered by the number in
 * their name. Each tool works on a snapshot of the children taken by GetChildrens, so moving or
 * reordering children inside a loop skips none of them. Components are removed with
 * DestroyImmediate because these tools run from the editor context menu.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Text.RegularExpressions;

public class SortChildesInParent : MonoBehaviour
{
	
	[ContextMenu("Sort objects by name put in groups")]

	public void SortObjects ()
	{
	List<Transform> childes = GetChildrens(transform);
	Transform sortedParent = FindGameObjectInOtherObject("SortedObjects", transform);

	foreach (Transform child in childes) 
		{
		    // Strips copy suffixes such as " (3)" or " (2-4)", so "Tree (3)" is grouped under
		    // SortedObjects/Tree.
		    Regex regex = new Regex(" \\(+[\\d-]+\\)");
		    string cleanname = regex.Replace(child.gameObject.name, string.Empty);

			child.name = cleanname;
			Transform newParent = FindGameObjectInOtherObject(cleanname, sortedParent);
			child.gameObject.transform.SetParent(newParent.transform);
			Debug.Log(cleanname);
		}
	}

	/// <summary>
	/// Returns the first direct child of parent with exactly this name, creating an empty child
	/// with that name when none exists.
	/// </summary>
	private Transform FindGameObjectInOtherObject(string objectName, Transform parent)
	{
		List<Transform> childdes = GetChildrens(parent.transform);
		foreach (var child in childdes) 
		{
			if (child.name == objectName) 
			{
				return child;	
			}
		}

		Transform newObject = new GameObject(objectName).transform;
		newObject.transform.SetParent(parent);

		return newObject;
	}


	/// <summary>
	/// Drops parent from a list such as the one GetComponentsInChildren returns, which includes the
	/// object itself.
	/// </summary>
	private List<Transform> GetChildesOnly (Transform[] all, Transform parent)
	{
		List<Transform> childes = new List<Transform>();

		for (int i = 0; i < all.Length; i++)
		{
			if (!all[i].Equals(parent))
			{
				childes.Add(all[i]);
			}
		} 
		return childes;
	}
	private List<Transform> GetChildrens (Transform parent)
	{
		List<Transform> childes = new List<Transform>();

		for (int i = 0; i < parent.childCount; i++)
		{
			childes.Add(parent.GetChild(i));
		} 
		return childes;
	}

	[ContextMenu("Reverse childes")]

	public void ReverseChildes ()
	{
		List<Transform> childrens = GetChildrens(transform);
		childrens.Reverse();
		for (int i = 0; i < childrens.Count; i++)
        {
			childrens[i].SetSiblingIndex(i);
			childrens[i].name = "[" + (i + 1).ToString() + "]";
			// Every child must carry a WayPoint, whose id is set to its new position counted from
			// 1.
			WayPoint wayPoint = childrens[i].GetComponent<WayPoint>();
			wayPoint.id = i + 1;
        }
	}

	[ContextMenu("Rename and Remove trash from checkpoints")]
	public void RanameAndRemoveTrashFromCheckpoints()
	{
		if (transform.GetComponent<Farming.MultiMission>())
		{
			DestroyImmediate(transform.GetComponent<Farming.MultiMission>());
		}
		int childCount = transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            transform.GetChild(i).name = "[" + (i + 1) + "]";
            if (transform.GetChild(i).transform.GetComponent<Farming.MultiMission>())
            {
                DestroyImmediate(transform.GetChild(i).transform.GetComponent<Farming.MultiMission>());
            }
        }
    }

	[ContextMenu("Sort and add checkpoints in childes")]

	public void SortAndAddCheckPointsInChildren ()
	{
		int i = 0;
        if (transform.GetComponent<Farming.MultiMission>())
        {
            DestroyImmediate(transform.GetComponent<Farming.MultiMission>());
        }
        //sort for transform
        for (List<Transform> childes = GetChildrens(transform); i < childes.Count; i++) 
		{
			Transform child = childes[i];

			// Keeps only the digits, so "[12]" becomes 12; a name with no digits makes Int32.Parse
			// throw.
			string cleaninedname = CleanName(child.gameObject.name);

			int cleanedInt = Int32.Parse(cleaninedname);

			// Moving the child to the front and then to index cleanedInt - 1 puts it at the position
			// its name gives (names count from 1), and the child is then read again at that index.
			child.SetAsFirstSibling();

			child.SetSiblingIndex(cleanedInt - 1);

			child.gameObject.name = "[" + cleaninedname + "]";

			child = transform.GetChild(cleanedInt - 1);

            // Old WayPoint and Farming.MultiMission components on the child and its descendants
            // are removed, so each checkpoint ends up with exactly one fresh WayPoint.
            WayPoint[] waypoints = child.GetComponentsInChildren<WayPoint>();

            foreach (var waypoint in waypoints)
            {
                if (waypoint != null)
                {
                    DestroyImmediate(waypoint);
                }
            }

            Farming.MultiMission[] MultiMissions = child.GetComponentsInChildren<Farming.MultiMission>();
            foreach (var multiMission in MultiMissions)
            {
                if (multiMission != null)
                {
                    DestroyImmediate(multiMission);
                }
            }

            child.gameObject.AddComponent<WayPoint>();
			child.gameObject.GetComponent<WayPoint>().id = cleanedInt;



			SphereCollider collider = child.GetComponent<SphereCollider>();
			if (collider == null)
			{
				collider = child.gameObject.AddComponent<SphereCollider>();
			}
			// Each checkpoint gets a trigger sphere of radius 20 that is linked to its WayPoint.
			collider.isTrigger = true;
			collider.radius = 20;
			child.gameObject.GetComponent<WayPoint>().collider = collider;
			child.gameObject.tag = "Untagged";
			Debug.Log(child.gameObject.name);
		}

        // The list follows the final sibling order and skips children without a WayPoint; it is
        // stored only when a Farming.Path is on this object.
        List<WayPoint> convertedToWayPoints = ConvertListOfTransformsToListOfWayPoints(GetChildrens(transform));

		if (transform.GetComponent<Farming.Path>())
		{
			transform.GetComponent<Farming.Path>().waypoints = convertedToWayPoints;
		}
	}

	[ContextMenu("Rename cross points")]
	public void RenameCrossPoints ()
	{
			//change names
			for (int i = 0; i < transform.childCount; i++) 
		{
			// Cross points are numbered from 0, unlike the checkpoint names, which start at 1.
			transform.GetChild(i).name = "CrossPoint [" + i + "]";
		}
	}

    public List<WayPoint> ConvertListOfTransformsToListOfWayPoints(List<Transform> transforms)
    {
        List<WayPoint> wayPoints = new List<WayPoint>();

        foreach (var transformObj in transforms)
        {
            if (transformObj.GetComponent<WayPoint>())
            {
                wayPoints.Add(transformObj.GetComponent<WayPoint>());
            }
        }
        return wayPoints;

    }

    private string CleanName(string name)
    {
	     Regex digitsOnly = new Regex(@"[^\d]");

	    return digitsOnly.Replace(name, string.Empty);
    }
}
