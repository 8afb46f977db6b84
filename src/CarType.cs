/// <summary>
/// Vehicle kinds with explicit numbers: powers of two up to 256, then 257 through 262 counting up
/// by one.
/// </summary>
public enum CarType
{
    John_Deere = 1,
    Kirovec = 2,

    Case_Qudtrac = 4,
    Challanger_MT975B = 8,
    BigBud747 = 16,
    
    Jeep_Ford = 32,
    Jeep_Dodge = 64,
    
    NewHolland = 128,
    Harvester = 256,
    HarvesterFruit = 257,
    HarvesterGrapes = 258,
    HarvesterSilos = 259,
    LoaderWheel = 260,
    LoaderFront = 261,
    MilkTruck = 262
}
