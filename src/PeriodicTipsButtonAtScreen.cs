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

    void Start()
    {
        tipsController = Farming.MainController.instance.GetController<PeriodicTipsController>();
        tipsController.OnTimeToShowTip += ShowButton;
    }

    void ShowButton()
    {
        currentTip = tipsController.GetRandomTipMessageByType(PeriodicTipMessageType.After5Min);
        tipText.text = currentTip.shortText;
        tipsPanel.SetActive(true);
    }

    //Если игрок нажал посмотреть (перешел к туториалу или к карте
    //For Inspector - Click
    public virtual void OnTipDetailButtonClick()
    {
        tipsPanel.SetActive(false);
        tipsController.ShowMessage(currentTip);
    }

    //Если игрок нажал опцию пропустить подсказки
    //For Inspector - Click
    public virtual void OnTipSkipButtonClick()
    {
        tipsPanel.SetActive(false);
    }
}
