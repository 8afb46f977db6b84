/*
 * Lays out marks in a row along local X. Only marks active in the hierarchy take part. Each gets
 * an equal share of their summed widths, and positions run from right to left in list order. Add
 * re-sorts at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class InWorldMarkSorter : MonoBehaviour
{
    [SerializeField]
    private List<InWorldSortableObject> marks = new List<InWorldSortableObject>();

    private void Sort(bool isUse = false)
    {
        float startLenth = 0;
        int activeCount = 0;
        foreach (InWorldSortableObject mark in marks)
        {
            if (mark.gameObject.activeInHierarchy)
            { 
                startLenth += mark.width;
                activeCount++;
            }
        }

        // isUse halves the row length, matching the half scale MultyInWorldMark applies in that
        // mode.
        if (isUse)
            startLenth = startLenth * 0.5f;

        float lenth = startLenth / activeCount;

        // Example: three active marks of width 3 give total 9 and step 3, so they sit at 3, 0 and
        // -3.
        float curPos = startLenth * 0.5f - lenth * 0.5f;
        
        startLenth = startLenth * 0.5f;       

        foreach (InWorldSortableObject mark in marks)
        {
            if (mark.gameObject.activeInHierarchy)
            {                
                mark.transform.localPosition = Vector3.right * curPos;
                curPos -= lenth;
            }
        }
    }

    public void Clear()
    {
        marks.Clear();
    }

    public void Add(InWorldSortableObject mark)
    {
        marks.Add(mark);
        Sort();
    }

    public void ForcedSort(bool isUse = false)
    {
        Sort(isUse);
    }

    [ContextMenu("Sort")]
    void SortEditor()
    {
        Sort();
    }    
}
