/*
 * A chapter-select button that keeps its display data behind plain get/set properties. When
 * triggered, it asks the target screen's GUIController to show that screen.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Farming
{
    public class ChapterButton : MonoBehaviour, ButtonVariables
    {
        public string buttonText
        {
            get
            {
                return _buttonText;
            }

            set
            {
                _buttonText = value;
            }
        }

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

        public Color lockedColor
        {
            get
            {
                return _lockedColor;
            }

            set
            {
                _lockedColor = value;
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

        public Color unlockedColor
        {
            get
            {
                return _unlockedColor;
            }

            set
            {
                _unlockedColor = value;
            }
        }

        /// <summary>
        /// These backing fields are private and have no SerializeField, so Unity does not save them
        /// with the object. They begin as defaults and can only be set from code.
        /// </summary>
        private string _buttonText;
        private Text _buttonTextUI;
        private Image _image;
        private Color _lockedColor;
        private Color _unlockedColor;
        private Image _lockImage;
        /// <summary>
        /// The controller field of this screen must already be assigned, through Init or in the
        /// Inspector, before showScreen is called, because it is dereferenced without a check.
        /// </summary>
        public Screen screenToShow;
        public int enableAtLevel;

        public void showScreen()
        {
            // GUIController matches this screen by Equals against its list, so nothing happens
            // unless the screen is registered there.
            screenToShow.controller.showScreen(screenToShow);
        }
    }
}
