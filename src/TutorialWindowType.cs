/// <summary>
/// Which content group a tutorial popup shows: Wiki or Tutorial.
/// </summary>
public enum TutorialWindowType
{
	Wiki,
	Tutorial
}
