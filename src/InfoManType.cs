/// <summary>
/// Three info kinds: Default, Wholesale and Tutorial, numbered zero to two.
/// </summary>
public enum InfoManType
{
    Default,
    Wholesale,
    Tutorial
}
