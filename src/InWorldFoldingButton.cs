/*
 * A world-space button that toggles its parent multi mark open or closed and turns its sprite 180
 * degrees when open. It ignores further hits for waitTime, because the raycaster reports a hit on
 * every frame the mouse is held.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InWorldFoldingButton : InWorldSortableObject
{
    private MultyInWorldMark parentMultyMark;
    [SerializeField]
    private SpriteRenderer buttonSpriteRenderer;

    private bool isWait;
    private float waitTime = 0.5f;

    public void Init(MultyInWorldMark parentMark)
    {
        parentMultyMark = parentMark;
    }

    public void OnHit()
    {
        if (!isWait)
        {
            isWait = true;
            parentMultyMark.SwitchOpenClose();
            StartCoroutine(cr_Wait());

            buttonSpriteRenderer.transform.localEulerAngles = Vector3.up * (parentMultyMark.isOpen ? 180 : 0);
        }
    }

    IEnumerator cr_Wait()
    {
        yield return new WaitForSeconds(waitTime);              
        isWait = false;
    }    
}
