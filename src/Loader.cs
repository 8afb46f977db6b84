/*
 * Runs in the Loading scene: it starts loading the stored target scene asynchronously, shows a
 * random tip, and mirrors the load progress on a slider every frame.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Farming;

public class Loader : MonoBehaviour
{
    [Header("Vesualize")]
    [SerializeField] private Slider loadSlider;

    private AsyncOperation loadAsync;

    [Header("Tip")]
    [SerializeField] private PoppupTipsController tipsController;
    [SerializeField] private Text tipText;

    private void Start()
    {
       loadAsync = SceneManager.LoadSceneAsync(DataController.Instance.targetSceneName);
       tipText.text = "Remember!\n" + tipsController.GetRandomTipMessage_ForLoad().text;
    }

    private void Update()
    {
        if(loadAsync != null)
        {
           loadSlider.value = loadAsync.progress;
        }
    }
}
