/*
 * Twenty-three item kinds numbered from zero in declaration order, so inserting one mid-list
 * renumbers every later value.
 */
using UnityEngine;

public enum ItemType
{
    ZhatkaSeeds0,
    ZhatkaSeeds1,
    ZhatkaCorn0,
    ZhatkaCorn1,
    SeedingMachine0,
    SeedingMachine1,
    Plugs0,
    Plugs1,
    Watering0,
    BiogasMachine0,
    Trailer0,
    Trailer1,
    Trailer2,
    SeedingMachine2Potato,
    HaulmRemover0,
    Harvester0Potato,
    SeedingMachine3Beetroot,
    ZhatkaSilos, 
    Leveler,
    MixerDispenser,
    TrailerAnimal,
    Compactor,
    Watering1
}
