/// <summary>
/// Names six camera positions, numbered zero to five in declaration order.
/// </summary>
public enum CameraPointType
{
    LeftLookForward,
    Top,
    Right,
    Forward,
    ForwardToBack,
    BackFar,
}
