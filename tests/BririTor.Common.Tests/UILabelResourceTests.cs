/*
 * Checks that UILabelResource.GetValue returns a label's text by its key, including through a
 * constant whose name is not its key, and returns null for an unknown key.
 */
using BririTor.Common.I18N;
using Xunit;

namespace BririTor.Common.Tests
{
    public class UILabelResourceTests
    {
        [Fact]
        public void GetValueReadsTheLabelOfAKey()
        {
            Assert.Equal("Confirm", UILabelResource.GetValue(UILabelResource.ButtonOKContent));
        }

        [Fact]
        public void ConstantWhoseNameDiffersFromItsKeyFindsItsText()
        {
            Assert.Equal("Do you want to delete the selected region?",
                UILabelResource.GetValue(UILabelResource.WarningDialogMessageDeleteRegion));
        }

        [Fact]
        public void UnknownKeyGivesNull()
        {
            // A missing key gives null rather than an exception.
            Assert.Null(UILabelResource.GetValue("NoSuchLabel"));
        }
    }
}
