namespace BririTor.Common.UserControls
{
    /// <summary>
    /// The part of a RectTracker that is dragged: one corner handle, or the whole body.
    /// </summary>
    public enum ResizingPosition
    {
        LeftTop,
        LeftBottom,
        RightTop,
        RightBottom,
        All
    }
}
