using System;
using System.Globalization;
using System.Linq;
using Xunit;

namespace caDiy3D.Tests
{
    // Properties.Resources.Culture is shared: the classes that set it do not run side by side.
    [Collection("Resources.Culture")]
    public class ResourceTests
    {
        private static string FormatIn(string culture)
        {
            var old = Properties.Resources.Culture;
            try
            {
                Properties.Resources.Culture = CultureInfo.GetCultureInfo(culture);
                return string.Format(Properties.Resources.mainmsgFldrDelete, "Shelf", 3);
            }
            finally
            {
                Properties.Resources.Culture = old;
            }
        }

        [Fact]
        public void FormatStringFollowsTheLanguageSetting()
        {
            string[] texts = { FormatIn("ja-JP"), FormatIn("en-US"), FormatIn("de-DE") };

            Assert.All(texts, t => Assert.Contains("Shelf", t));
            Assert.All(texts, t => Assert.Contains("3", t));
            Assert.Equal(3, texts.Distinct().Count());
        }

        [Fact]
        public void OtherCulturesFallBackToJapanese()
        {
            Assert.Equal(FormatIn("ja-JP"), FormatIn("fr-FR"));
        }
    }
}
