/*
 * Holds one entry of the standards export/import list: a group name, a StandardType, and a payload
 * object whose runtime type decides the name shown.
 */
namespace caDiy3D
{
    public static class caDiy3D_ExportImportStandardDataInfo
    {
        /// <summary>
        /// 規格エクスポート/インポートの1項目。StandardData は _2xStandard(木材等)、DiyMaterialInfo(DIY材料)、
        /// _2xStandardInportModel(パーツ)のいずれか
        /// </summary>
        public class CadiyStdExportImportData
        {
            public string GroupName { get; set; }
            public StandardType StandardType { get; set; }
            public object StandardData { get; set; }

            /// <summary>
            /// ツリーに表示する項目名
            /// </summary>
            public string StandardName
            {
                // Checks the payload type in turn. The standard's formatted text has its line
                // breaks turned into spaces to give a single-line label, and a null or other
                // payload gives an empty string.
                get
                {
                    if (StandardData is _2xStandardInportModel)
                        return ((_2xStandardInportModel)StandardData).Text;
                    if (StandardData is _2xStandard)
                        return ((_2xStandard)StandardData).FormatedText.Replace("\n", " ");
                    if (StandardData is DiyMaterialInfo)
                        return ((DiyMaterialInfo)StandardData).Name;
                    return "";
                }
            }
        }
    }
}
