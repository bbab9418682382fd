/*
 * Walks up from an element to its nearest ancestor assignable to a given type, never returning the
 * starting element itself. Each step prefers the visual parent and falls back to the logical
 * parent when there is no visual one. Null means no such ancestor exists.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace BririTor.Common.Extension
{
    public static class DependencyObjectExtension
    {
        public static DependencyObject FindParent(this DependencyObject source, Type targetType)
        {
            DependencyObject target = source;
            while (target != null && (!targetType.IsAssignableFrom(target.GetType()) || target == source))
            {
                var lastTarget = target;
                if (target is Visual)
                {
                    target = VisualTreeHelper.GetParent(lastTarget);
                }
                else
                {
                    target = null;
                }
                
                if (target == null)
                {
                    target = LogicalTreeHelper.GetParent(lastTarget);
                }

            }
            return target;
        }
    }
}
