/*
 * Fills a tutorial list button with an image and a title, and makes a click on it show entry id
 * through the given TuturialInfoController.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonTutor : MonoBehaviour 
{
    [SerializeField]
    private Image _imageInfo;

    [SerializeField]
    private Button _openButton;

    [SerializeField]
    private Text nameText;

    private void Start()
    {
        _openButton = GetComponent<Button> ();
    }

    public void SetDataButton(int id, Sprite imageButton, string name, TuturialInfoController controller)
    {       
        _imageInfo.sprite = imageButton;
        nameText.text = name;
        // Clearing the listeners first means a reused button calls only the latest id; note that
        // Start replaces _openButton with the Button on this object.
        _openButton.onClick.RemoveAllListeners();
        _openButton.onClick.AddListener(() =>
        {
            controller.DisplayInfo(id);
        });
    }
}
