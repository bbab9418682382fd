/*
 * Checks that PresenterBase sets itself as its view's DataContext and keeps the view. Also checks
 * that OnPropertyChanged, given a property lambda, raises that property's name.
 */
using System.Collections.Generic;
using BririTor.Common.MVPBase;
using BririTor.Common.MVPInterface;
using Xunit;

namespace BririTor.Common.Tests
{
    public class PresenterBaseTests
    {
        private class View : IView
        {
            public object DataContext { get; set; }
        }

        private class Presenter : PresenterBase
        {
            public Presenter(IView view)
                : base(view)
            {
            }

            /// <summary>
            /// Address stores no value; its setter exists only to raise the notice through the
            /// lambda form.
            /// </summary>
            public string Address
            {
                get { return null; }
                set { OnPropertyChanged(() => Address); }
            }
        }

        [Fact]
        public void ViewDataContextBecomesThePresenter()
        {
            var view = new View();

            var presenter = new Presenter(view);

            // The base constructor alone sets both directions of the link.
            Assert.Same(presenter, view.DataContext);
            Assert.Same(view, presenter.View);
        }

        [Fact]
        public void LambdaFormRaisesThePropertyName()
        {
            var presenter = new Presenter(new View());
            var names = new List<string>();
            presenter.PropertyChanged += (sender, e) => names.Add(e.PropertyName);

            // Any value triggers the notice, since the setter ignores it.
            presenter.Address = "127.0.0.1";

            Assert.Equal(new[] { "Address" }, names);
        }
    }
}
