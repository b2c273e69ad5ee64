/*
 * Checks that under the Japanese resource culture getResoucesModelName returns a translated name,
 * not the English input, for plywood, pine board and cylinder standards.
 */
using System.Globalization;
using Xunit;

namespace caDiy3D.Tests
{
    // Properties.Resources.Culture is shared: the classes that set it do not run side by side.
    [Collection("Resources.Culture")]
    public class EnumNameTests
    {
        [Fact]
        public void BoardPlywoodAndRoundBarNamesAreTranslated()
        {
            var old = Properties.Resources.Culture;
            try
            {
                Properties.Resources.Culture = CultureInfo.GetCultureInfo("ja-JP");
                // The plywood name must be exactly the STD_LauanVeneer resource string.
                Assert.Equal(Properties.Resources.STD_LauanVeneer, CsvDealingLanguage.getResoucesModelName("Lauan Veneer", StandardType.eStandardTypePlywood));
                Assert.NotEqual("Lauan Veneer", CsvDealingLanguage.getResoucesModelName("Lauan Veneer", StandardType.eStandardTypePlywood));
                Assert.NotEqual("Laminated-Pine 13mm", CsvDealingLanguage.getResoucesModelName("Laminated-Pine 13mm", StandardType.eStandardTypePineBoard));
                Assert.NotEqual("White Ash Cylinder", CsvDealingLanguage.getResoucesModelName("White Ash Cylinder", StandardType.eStandardTypeCylinder));
            }
            finally
            {
                // Restored in finally so a failed assert does not leave ja-JP set for later tests.
                Properties.Resources.Culture = old;
            }
        }
    }
}
