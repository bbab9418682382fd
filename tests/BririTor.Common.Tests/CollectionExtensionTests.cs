/*
 * Tests the collection extensions. AddRange appends items in order with one Add notice for each,
 * Copy replaces the whole content, and both reject a null target or source by parameter name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using BririTor.Common.Extension;
using Xunit;

namespace BririTor.Common.Tests
{
    public class CollectionExtensionTests
    {
        [Fact]
        public void AddRangeAppendsInOrderWithOneNoticePerItem()
        {
            var target = new ObservableCollection<int> { 1 };
            var added = new List<object>();
            // Every notice must be an Add, and its new items are gathered to check that 2 and 3
            // arrive one per notice and in order.
            target.CollectionChanged += (sender, e) =>
            {
                Assert.Equal(NotifyCollectionChangedAction.Add, e.Action);
                added.AddRange(e.NewItems.Cast<object>());
            };

            target.AddRange(new[] { 2, 3 });

            Assert.Equal(new[] { 1, 2, 3 }, target);
            Assert.Equal(new object[] { 2, 3 }, added);
        }

        [Fact]
        public void CopyReplacesTheContent()
        {
            var target = new ObservableCollection<string> { "a", "b" };

            target.Copy(new[] { "c" });

            Assert.Equal(new[] { "c" }, target);
        }

        [Fact]
        public void NullArgumentsThrow()
        {
            // A null target uses the static call form, because an extension call on a bare null
            // literal would not compile.
            Assert.Equal("target", Assert.Throws<ArgumentNullException>(() => CollectionExtension.AddRange(null, new int[0])).ParamName);
            Assert.Equal("source", Assert.Throws<ArgumentNullException>(() => new Collection<int>().AddRange(null)).ParamName);
            Assert.Equal("target", Assert.Throws<ArgumentNullException>(() => CollectionExtension.Copy(null, new int[0])).ParamName);
            Assert.Equal("source", Assert.Throws<ArgumentNullException>(() => new Collection<int>().Copy(null)).ParamName);
        }
    }
}
