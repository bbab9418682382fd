namespace BririTor.Common.MVPInterface
{
    /// <summary>
    /// A presenter of the MVP pattern, bound to one IView.
    /// </summary>
    public interface IPresenter
    {
    }
}
