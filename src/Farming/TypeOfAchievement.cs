/*
 * Seven achievement kinds, for buying goods and field work, numbered zero to six.
 */
namespace Farming
{
    public enum TypeOfAchievement
    {
        BuyAll,
        BuyHarvester,
        BuyTrucktor,
        BuyItem,
        Plow,
        Fertilize,
        Water
    }
}
