/// <summary>
/// Six world object kinds, None at zero through PlayerVehicle at five.
/// </summary>
public enum WorldObjectType
{
    None,
    Diller,
    FieldForBuy,
    SeederShop,
    Ambar,
    PlayerVehicle
}
