/// <summary>
/// Six player event kinds, numbered zero to five in declared order.
/// </summary>
public enum PlayerEvent
{
    MONEY,
    NET,
    DEPTH,
    OFFLINE,
    NEW_FISH,
    BUY_REMOVEADS
}
