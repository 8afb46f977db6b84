/*
 * Exposes an OnClick method for a button; its body is empty.
 */
using UnityEngine;

public class CancelButton : MonoBehaviour
{
    public void OnClick()
    {
    }
}
