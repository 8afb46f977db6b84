/// <summary>
/// Two notification kinds: a field's plant has grown, and prices rise.
/// </summary>
public enum NotificationType
{
    fieldPlantGrown,
    priceAreRise
}
