/*
 * One row of the CSV load result list; every field, including the row number, is kept as display
 * text.
 */
namespace caDiy3D
{
    /// <summary>
    /// CSV読込結果一覧の1行(行番号、種別、部材名、結果 ○/×/■、確認内容)
    /// </summary>
    public class CsvLoadResult
    {
        public string RowNo { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public string Result { get; set; }
        public string Content { get; set; }
    }
}
