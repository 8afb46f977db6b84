/*
 * Shop item data with an added item type, weighted wider in the one-line inspector row.
 */
using OneLine;

[System.Serializable]
public class Equipment : SomeObjectData
{
    [Weight(3f)]
    public ItemType type;
}
