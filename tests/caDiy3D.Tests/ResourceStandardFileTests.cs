using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace caDiy3D.Tests
{
    [Collection("Resources.Culture")]
    public class ResourceStandardFileTests
    {
        private static readonly string ShippedFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _2xStandardManager.STANDARD_SAVE_FILE_V6);

        [Fact]
        public void ShippedStandardFileLoads()
        {
            var manager = new _2xStandardManager();

            Assert.Equal("", manager.LoadFile(ShippedFile));
            Assert.Equal(_2xStandardManager.STANDARD_FILE_VERSION, manager.Version);
            Assert.Equal(100, manager.FileSetID);
            Assert.All(new[] { manager.ListLumber, manager.ListPineBoard, manager.ListPlywood, manager.ListCylinder,
                manager.ListRoundBoard, manager.ListSizePreset }, list => Assert.NotEmpty(list));
            var lumber = manager.ListLumber.Last();
            Assert.Equal(StandardType.eStandardTypeLumber, lumber.StandardType);
            Assert.EndsWith("\n38mm x 89mm", lumber.FormatedText);
        }

        [Fact]
        public void StandardNamesAreShownInTheChosenLanguage()
        {
            var old = Properties.Resources.Culture;
            try
            {
                Properties.Resources.Culture = CultureInfo.GetCultureInfo("en-US");
                var manager = new _2xStandardManager();
                manager.LoadFile(ShippedFile);

                Assert.Equal("SPF 2x4", manager.ListLumber.Last().Text);
                Assert.Equal("Pine Round Board", manager.ListRoundBoard[0].Text);
            }
            finally
            {
                Properties.Resources.Culture = old;
            }
        }
    }
}
