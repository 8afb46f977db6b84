/*
 * Stores tutorial page entries in an asset; each TextTutorual holds an id, an image, a name, two
 * text blocks, and a mission count with mission texts.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "TextTutorualData", menuName = "Data/TextTutorualData")]
public class TextTutorualData : ScriptableObject
{
    public TextTutorual[] TextsTutorual;
}

[System.Serializable]
public class TextTutorual
{
    [SerializeField] private int _id;
    public Sprite Image;
    public string NameText;
    public string ImportantlyText;
    public string StageText;
    
    [Header("For Missions")]
    public int missionsCount;
    public string[] missionTexts;

    /// <summary>
    /// Leaves Image, missionsCount and missionTexts at their defaults.
    /// </summary>
    public TextTutorual(int id, string nameText, string importantlyText, string stageText)
    {
        _id = id;
        NameText = nameText;
        ImportantlyText = importantlyText;
        StageText = stageText;
    }
}
