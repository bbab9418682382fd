/*
 * Base presenter for the view layer. It sets itself as the view's DataContext and raises
 * PropertyChanged, so that view's bindings refresh when a derived presenter reports a change by
 * name or by a property lambda.
 */
using System;
using System.Reflection;
using System.Linq.Expressions;
using System.ComponentModel;

using BririTor.Common.MVPInterface;

namespace BririTor.Common.MVPBase
{
    public class PresenterBase:IPresenter, INotifyPropertyChanged
    {
        private IView view;

        public PresenterBase(IView view)
        {
            this.view = view;            
            // Setting the DataContext here makes every binding in the view resolve against this
            // presenter from construction on.
            view.DataContext = this;
        }

        public IView View
        {
            get
            {
                return view;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Reads the property name from a lambda such as () =&gt; Title and raises the change for
        /// "Title"; a member that is not a property throws ArgumentException.
        /// </summary>
        protected void OnPropertyChanged<TP>(Expression<Func<TP>> property)
        {
            var memberExpression = property.Body as MemberExpression;
            var propertyInfo = memberExpression.Member as PropertyInfo;
            if (null == propertyInfo)
            {
                throw new ArgumentException("The lambda expression 'property' should point to a valid Property");
            }

            OnPropertyChanged(propertyInfo.Name);
        } 
 
    }
}
