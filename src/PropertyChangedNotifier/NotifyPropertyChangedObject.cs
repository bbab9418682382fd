/*
 * Reusable INotifyPropertyChanged base that raises PropertyChanged from a property name or from a
 * lambda whose body reads the property; unlike the presenter base, the name-based raise is public
 * so outside code can trigger it.
 */
using System;
using System.Reflection;
using System.Linq.Expressions;
using System.ComponentModel;

namespace BririTor.Common.PropertyChangedNotifier
{
    public class NotifyPropertyChangedObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// For () =&gt; Count the raised name is "Count"; a field access fails the PropertyInfo
        /// cast and throws.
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
