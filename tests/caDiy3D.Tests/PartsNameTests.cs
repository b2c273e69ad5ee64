using Xunit;

namespace caDiy3D.Tests
{
    // サイドパネルで付けた部品名（LinkedCutPartsText）が、3D 表示と木取り表の部品名になる
    public class PartsNameTests
    {
        [Fact]
        public void PartsNameTextIsTheNameGivenInTheSidePanel()
        {
            var board = new _2xBoard();
            board.CommentText = "SPF 2x4";          // 規格の名前
            board.LinkedCutPartsText = "Shelf";      // textboxPartsName_KeyDown が入れる名前
            board.UniqueID = 7;

            Assert.Equal("Shelf", board.GetPartsNameText(PartsNameDisplayType.PartsNameOnly));
            // textInfo_Edited と同じ「名前(ID)」
            Assert.Equal("Shelf(7)", board.GetPartsNameText(PartsNameDisplayType.PartsNameAndID));
            Assert.Equal("7", board.GetPartsNameText(PartsNameDisplayType.IDOnly));
        }
    }
}
