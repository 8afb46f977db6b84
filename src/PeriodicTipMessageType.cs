/// <summary>
/// Three tip messages: After5Min, InAnimalShop and InSeedsShop, numbered zero to two.
/// </summary>
public enum PeriodicTipMessageType
{
	After5Min,
	InAnimalShop,
	InSeedsShop
}
