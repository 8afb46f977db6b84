/*
 * Debug helpers: the object disables itself outside debug builds, context-menu entries set
 * Time.timeScale, and a text field sets the auto-fill fraction of every Field.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestStuff : MonoBehaviour
{
    public InputField fieldAmount;

    void Start()
    {
        if (!Debug.isDebugBuild)
        {
            gameObject.SetActive(false);
        }
    }

    [ContextMenu("SetTimeScaleX0.5")]
    public void TimeSet05()
    {
        Time.timeScale = 0.5f;
    }

    [ContextMenu("SetTimeScaleX1")]
    public void TimeSet1()
    {
        Time.timeScale = 1f;
    }

    [ContextMenu("SetTimeScaleX2")]
    public void TimeSet2()
    {
        Time.timeScale = 2f;
    }

    [ContextMenu("SetTimeScaleX4")]
    public void TimeSet4()
    {
        Time.timeScale = 4f;
    }

    public void OnEndEditFieldFillAmount()
    {
        // Input is a percentage, so 50 becomes 0.5 on every Field found; float.Parse throws on
        // non-numeric text.
        if (!fieldAmount.text.Equals(string.Empty))
        {
            Farming.Field[] fields = FindObjectsOfType<Farming.Field>();
            for (int i = 0; i < fields.Length; i++)
            {
                fields[i].autoFillProcentForCell = float.Parse(fieldAmount.text) * 0.01f;
            }
        }
    }
}
