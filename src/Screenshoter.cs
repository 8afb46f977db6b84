/*
 * Editor helper that saves a game-view screenshot, creating its folder under Application.dataPath
 * first.
 */
using UnityEngine;
using System.IO;
using UnityEngine.SceneManagement;
using System;

[ExecuteInEditMode]
public class Screenshoter : MonoBehaviour
{
    [Header("Путь куда сохранить")]
    public string Path = "/Screenshots/";

    [Header("Название файла")]
    public string NameScreenshotFile = "Screenshot";

    [Header("Расширение файла")]
    public FormatImage Format = FormatImage.png;

    [Header("Множитель размера выбранного раширения (Чем больше качество тем больше ждать пока сделается скриншот)")]
    [Range(1, 10)]
    public int SuperSize = 1;

    public enum FormatImage
    {
        jpeg,
        png,
        bmp
    }

    [ContextMenu("Screenshot")]
    public void Screenshot()
    {
        Debug.Log(Application.dataPath);

        if (!Directory.Exists(Application.dataPath + Path))
        {
            Directory.CreateDirectory(Application.dataPath + Path);
        }

        // The file path is plain concatenation, so the defaults give
        // "Assets//Screenshots/Screenshot.png". SuperSize multiplies the resolution, and every
        // capture with the same name and format uses the same path.
        ScreenCapture.CaptureScreenshot("Assets/" + Path + NameScreenshotFile + "." + Format.ToString(),
            SuperSize);
    }
}
