/*
 * Makes a Scrollbar act as a spring-return lever that starts centred at 0.5. value mirrors the
 * scrollbar only while a pointer is held on it, and releasing or disabling snaps the scrollbar
 * back to 0.5. After release, value keeps its last reading.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ManipulatorScrollbar : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public bool pressed;
    public float value = 0.5f;

    private void Awake()
    {
        GetComponent<UnityEngine.UI.Scrollbar>().value = 0.5f;
        value = 0.5f;
        pressed = false;
    }

    private void Update()
    {
        if (pressed)
        {
            value = GetComponent<UnityEngine.UI.Scrollbar>().value;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        pressed = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pressed = false;
        GetComponent<UnityEngine.UI.Scrollbar>().value = 0.5f;
    }

    private void OnDisable()
    {
        pressed = false;
        GetComponent<UnityEngine.UI.Scrollbar>().value = 0.5f;
    }
}
