/*
 * Dialog screen whose confirm and refuse handlers invoke optional callbacks set by whoever shows
 * it; HideAfterDelay hides it after half a second.
 */
using UnityEngine;

public class ScreenConcreteInApp : Farming.Screen
{
    public System.Action OnConfirmButton;
    public System.Action OnRefuseButton;

    public void OnConfirmButtonClick()
    {
        if(OnConfirmButton != null)
        {
            OnConfirmButton();
        }
    }

    public void OnRefuseButtonClick()
    {
        if(OnRefuseButton != null)
        {
            OnRefuseButton();
        }
    }

    public void HideAfterDelay()
    { 
        Invoker.InvokeDelayed(Hide,0.5f);
    }
}
