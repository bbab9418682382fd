/*
 * Checks that the models raise PropertyChanged with the name of each changed property and stay
 * silent when a value does not change. Also checks that MDRegionInfoModel copies its bounds from a
 * Rectangle.
 */
using System.Collections.Generic;
using BririTor.Common.DataModel;
using BririTor.Common.ViewModel;
using Xunit;

namespace BririTor.Common.Tests
{
    public class ModelTests
    {
        [Fact]
        public void ChangeRaisesPropertyChangedWithThePropertyName()
        {
            var channel = new ChannelInfoModel();
            var names = new List<string>();
            channel.PropertyChanged += (sender, e) => names.Add(e.PropertyName);

            channel.ChannelID = 3;
            channel.ChannelType = "IP";

            Assert.Equal(new[] { "ChannelID", "ChannelType" }, names);
        }

        [Fact]
        public void SettingTheSameValueRaisesNothing()
        {
            // The starting values are set before the handler is attached, so only the repeated
            // assignments below could be recorded.
            var channel = new ChannelInfoModel { InputNumber = 2, RegionSet = 1 };
            var names = new List<string>();
            channel.PropertyChanged += (sender, e) => names.Add(e.PropertyName);

            channel.InputNumber = 2;
            channel.RegionSet = 1;

            Assert.Empty(names);
        }

        [Fact]
        public void RegionBuiltFromARectangleReportsIt()
        {
            var region = new MDRegionInfoModel(new Rectangle { Left = 32, Top = 64, Width = 96, Height = 128 });

            // Left 32, Top 64, Width 96 and Height 128 must come back one to one, in that order.
            Assert.Equal(new[] { 32, 64, 96, 128 }, new[] { region.Left, region.Top, region.Width, region.Height });
        }

        [Fact]
        public void SettingLeftOrWidthRaisesItsNotice()
        {
            var region = new MDRegionInfoModel();
            var names = new List<string>();
            region.PropertyChanged += (sender, e) => names.Add(e.PropertyName);

            // Left is set before Width, so the recorded notices must follow that order.
            region.Left = 32;
            region.Width = 64;

            Assert.Equal(new[] { "Left", "Width" }, names);
            Assert.Equal(new[] { 32, 64 }, new[] { region.Left, region.Width });
        }
    }
}
