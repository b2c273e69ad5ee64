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
                Assert.Equal(Properties.Resources.STD_LauanVeneer, CsvDealingLanguage.getResoucesModelName("Lauan Veneer", StandardType.eStandardTypePlywood));
                Assert.NotEqual("Lauan Veneer", CsvDealingLanguage.getResoucesModelName("Lauan Veneer", StandardType.eStandardTypePlywood));
                Assert.NotEqual("Laminated-Pine 13mm", CsvDealingLanguage.getResoucesModelName("Laminated-Pine 13mm", StandardType.eStandardTypePineBoard));
                Assert.NotEqual("White Ash Cylinder", CsvDealingLanguage.getResoucesModelName("White Ash Cylinder", StandardType.eStandardTypeCylinder));
            }
            finally
            {
                Properties.Resources.Culture = old;
            }
        }

        [Fact]
        public void OtherNamesCarryTheValuesTheCodeAssigns()
        {
            // 比較側の別名は、実際に代入される値と同じでなければ常に偽になる
            Assert.Equal(ModelDrawOperation.eOperationDraw, ModelDrawOperation.eOperationNone);
            Assert.Equal(DimSnapSearchMode.e_DimSearchEnd, DimSnapSearchMode.e_DimSearchEndCalc);
            Assert.Equal(PrintDirection.pdPortrait, PrintDirection.pdPolatitV);
            Assert.Equal(PaintInfoEditWindowMode.e_PAINT_INFO_NEW, PaintInfoEditWindowMode.e_Regist);
            Assert.Equal(ModelListItemType.eTypeDiyMat, ModelListItemType.eTypeOther);
            Assert.Equal(CuttingMode.eCutLeft, CuttingMode.eCutTop);
            Assert.Equal(CuttingMode.eCutRight, CuttingMode.eCutBottom);
            Assert.Equal(CutType.eCutPlusXZ, CutType.left);
            Assert.Equal(CutType.eCutMinusXZ, CutType.right);
            Assert.Equal(ModelingMode.eModelingMove, ModelingMode.eModelingMeasure);
            var camera = new _2xCamera { ViewingMode = ViewingMode.eViewingCamera };
            Assert.True(camera.ViewingMode == ViewingMode.eViewingFix);
        }
    }
}
