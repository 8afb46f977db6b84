/// <summary>
/// Six tutorial topics, None at zero through Potato at five.
/// </summary>
public enum TutorialType
{
	None,
	Pigs,
	Cows,
	Chickens,
	Wine,
	Potato
}
