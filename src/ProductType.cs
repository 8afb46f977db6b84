/// <summary>
/// Thirty-five product kinds, covering seeds, crops, fuel, boxed goods, animals and feed; numbers
/// count from zero in order, so new values belong at the end.
/// </summary>
public enum ProductType
{
    SeedsWheat,
    SeedsSunflower,
    Other,
    Gasoline,
    Fertilizer,
    Water,
    Wheat,
    Sunflower,
    SeedsCorn,
    Corn,
    SeedsPotato,
    Potato,
    SeedsBeetroot,
    Beetroot,

    SeedlingFruit,
    FruitBox,
    SeedlingRedGrapes,
    SeedlingGreenGrapes,
    RedGrapesBox,
    GreenGrapesBox,

    Sugar,
    RedWineBox,
    WhiteWineBox,
    CrushedMass,
    Silos,

    Cow,
    Milk,
    CowsFood,
    Bale,

    Chicken,
    Pig,
    ChichensFood,
    PigsFood,
    PigsFoodComplete,
    ChickenEggs
}
