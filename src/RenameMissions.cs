/*
 * Editor tool that numbers the mission buttons under this object and can also make sure each one
 * has a LevelButton and a Farming.MultiMission component.
 */
using UnityEngine;
using UnityEngine.UI;

public class RenameMissions : MonoBehaviour
{
    public bool isNeedAddMultimission = false;

    [Header("Listners")]
    public bool needChangeListners = false;
    public Transform MissionsScreen;
    public MenuManager MenuManager;
    public int startMission = 0;

    private LevelButton LevelButton;
    private Button button;
    [ContextMenu("Rename Missions")]
    public void RenameMissionsInParent()
    {
        int _childCount = transform.GetChildCount();

        for (int i = 0; i < _childCount; i++)
        {
            Transform _transform = transform.GetChild(i);
            // Numbering starts at 1: child 0 becomes "Mission [1]" and its second child's Text
            // shows "MISSION 1". Each child needs at least two children, and the second one must
            // hold a Text.
            _transform.gameObject.name = "Mission [" + (i + 1) + "]";
            _transform.GetChild(1).GetComponent<Text>().text = "MISSION " + (i + 1);

            if (needChangeListners)
            {
                // With needChangeListners set, each child must also carry a Button, whose name is
                // logged.
                button = _transform.GetComponent<Button>();

                if (_transform.GetComponent<LevelButton>() == null)
                {
                    _transform.gameObject.AddComponent<LevelButton>();
                }
                LevelButton = _transform.GetComponent<LevelButton>();

                Debug.Log(button.name);
                int count = button.onClick.GetPersistentEventCount();
            }

            if (isNeedAddMultimission && !_transform.GetComponent<Farming.MultiMission>())
            {
                _transform.gameObject.AddComponent<Farming.MultiMission>();
            }
        }
    }
}
