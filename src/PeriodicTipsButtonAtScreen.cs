using UnityEngine;
using UnityEngine.UI;

public class PeriodicTipsButtonAtScreen : MonoBehaviour
{
    [SerializeField]
    protected GameObject tipsPanel;

    private PeriodicTipsController tipsController;
    [SerializeField]
    private Text tipText;

    private PeriodicTipMessage currentTip;

    protected virtual void Awake()
    {
         tipsPanel.SetActive(false);
    }

    void ShowButton()
    {
    }

    //Если игрок нажал посмотреть (перешел к туториалу или к карте
    //For Inspector - Click
    public virtual void OnTipDetailButtonClick()
    {
        tipsPanel.SetActive(false);
    }

    //Если игрок нажал опцию пропустить подсказки
    //For Inspector - Click
    public virtual void OnTipSkipButtonClick()
    {
        tipsPanel.SetActive(false);
    }
}
