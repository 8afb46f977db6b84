/*
 * A product mark that also carries a text label, showing either a whole percentage or a time
 * string.
 */
using UnityEngine;

public class InWorldMarkWithPercents : SomeObjectInWorldMark
{
    [SerializeField]
    private TextMesh percentsTextMesh;

    public void SetPercents(float value)
    {
        // 0 or any value above 1 hides the label; otherwise, for example, 0.456 shows as 45%,
        // because the int cast truncates.
        if (value == 0 || value > 1)
        {
            percentsTextMesh.gameObject.SetActive(false);
        }
        else
        {
            percentsTextMesh.gameObject.SetActive(true);
            percentsTextMesh.text = ((int)(value * 100)).ToString() + "%";
        }
    }

    public void SetTime(float value)
    {
        percentsTextMesh.text = StringParser.GetTimeString(value);
    }

    [ContextMenu("Set40Time")]
    void Set40Time()
    {
        SetTime(40.423423f);
    }

    [ContextMenu("Set300Time")]
    void Set300Time()
    {
        SetTime(300);
    }
}
