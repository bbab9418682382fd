namespace BririTor.Common.UserControls
{
    /// <summary>
    /// Handles RectTracker.Resizing, raised after each drag step.
    /// </summary>
    public delegate void ResizingEventHandler(object sender, ResizingEventArgs e);
}
