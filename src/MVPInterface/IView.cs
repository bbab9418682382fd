namespace BririTor.Common.MVPInterface
{
    /// <summary>
    /// A view of the MVP pattern. A WPF window or control fulfils it through its own DataContext.
    /// </summary>
    public interface IView
    {
        /// <summary>
        /// The object the view binds to; PresenterBase sets it to the presenter.
        /// </summary>
        object DataContext { get; set; }
    }
}
