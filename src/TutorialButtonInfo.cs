/*
 * Pairs a TutorialType with its ButtonTutor, laid out with OneLine weights one and two.
 */
using UnityEngine;
using OneLine;

[System.Serializable]
public class TutorialButtonInfo
{
	[Weight(1)] public TutorialType type;
	[Weight(2)] public ButtonTutor tutorialsButton;
}
