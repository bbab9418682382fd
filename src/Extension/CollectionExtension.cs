/*
 * Adds two extension methods that fill a Collection<T> from any enumerable. AddRange appends the
 * items in source order. Copy clears the target first and then calls AddRange, so the target ends
 * up holding exactly the source's items.
 */
namespace BririTor.Common.Extension
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    /// <summary>
    /// ObservableCollection扩展方法类
    /// </summary>
    public static class CollectionExtension
    {
        public static void AddRange<TElement>(this Collection<TElement> target, IEnumerable<TElement> source)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }
            
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            // Each item goes through Collection.Add one at a time, so a derived collection such as
            // ObservableCollection raises one change notification per item, not one for the whole
            // batch.
            foreach (TElement item in source)
            {
                target.Add(item);
            }
        }

        /// <summary>
        /// 复制集合
        /// </summary>
        /// <param name="target">目标集合</param>
        /// <param name="source">源集合</param>
        public static void Copy<TElement>(this Collection<TElement> target, IEnumerable<TElement> source)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }

            // Both arguments are checked before Clear, so a null source throws and leaves the
            // target's current contents untouched.
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            target.Clear();
            target.AddRange(source);
        }
    }
}
