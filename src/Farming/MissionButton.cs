/*
 * A mission-select button that exposes serialized text and image references through properties.
 * loadMission only writes its mission number into DataController.currentMission and does not load
 * a scene.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Farming
{
    public class MissionButton : MonoBehaviour, ButtonVariables
    {
        public Text buttonTextUI
        {
            get
            {
                return _buttonTextUI;
            }

            set
            {
                _buttonTextUI = value;
            }
        }

        public Image image
        {
            get
            {
                return _image;
            }

            set
            {
                _image = value;
            }
        }

        public Image lockImage
        {
            get
            {
                return _lockImage;
            }

            set
            {
                _lockImage = value;
            }
        }

        /// <summary>
        /// With SerializeField these references are set in the Inspector and saved with the object.
        /// </summary>
        [SerializeField] private Text _buttonTextUI;
        [SerializeField] private Image _image;
        [SerializeField] private Image _lockImage;
        public int missionToLoad;

        public void loadMission()
        {
            DataController data = MainController.instance.GetController<DataController>();
            data.currentMission = missionToLoad;
        }
    }
}
