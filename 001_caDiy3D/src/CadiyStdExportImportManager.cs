/*
 * Groups every standard item held by a _2xStandardManager into named groups per standard type,
 * ready for export or import. All the work happens in the constructor, which walks each
 * StandardType value once and picks the source list for it: the five board and lumber types go
 * through GetStandardList, DIY materials come from ListDiyMaterial, and polygons come from
 * ListOtherObject. Each source is grouped by one key. Every item is then wrapped in a
 * CadiyStdExportImportData that carries its type and group name, and collected under a
 * GroupCadiyStdExportImportData. The finished map is exposed through CadiyStdGroupedData.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using static caDiy3D.caDiy3D_ExportImportStandardDataInfo;



namespace caDiy3D
{


    #region Std ExportImportManager

    public class CadiyStdExportImportManager
    {
        /// <summary>
        /// A type gets a key only when its source produced at least one group, so callers should
        /// check for the key rather than assume every type is present. Each list holds groups in
        /// the order their key first appears in the source.
        /// </summary>
        public Dictionary<StandardType, List<GroupCadiyStdExportImportData>> CadiyStdGroupedData { get; private set; }

        /// <summary>
        /// The map is built only here; nothing in this class rebuilds it, so later changes to
        /// stdManager's lists are not reflected.
        /// </summary>
        public CadiyStdExportImportManager(_2xStandardManager stdManager)
        {
            CadiyStdGroupedData = new Dictionary<StandardType, List<GroupCadiyStdExportImportData>>();

            // Iterate through all enumerated standard types
            for (int i = 0; i < Enum.GetNames(typeof(StandardType)).Length; i++)
            {
                StandardType stdType = (StandardType)i;

                switch (stdType)
                {
                    case StandardType.eStandardTypeLumber:
                    case StandardType.eStandardTypePineBoard:
                    case StandardType.eStandardTypePlywood:
                    case StandardType.eStandardTypeCylinder:
                    case StandardType.eStandardTypeRoundBoard:
                        // GetStandardList returns null for anything but these five cases, so the
                        // null check guards the grouping.
                        List<_2xStandard> standardList = GetStandardList(stdType, stdManager);
                        if (standardList != null)
                        {
                            // Grouping by Text keeps first-appearance order: texts A, B, A give
                            // group A with two items, then group B with one.
                            IEnumerable<(string ModelName, List<_2xStandard> StandardList)> standardDataList = standardList.GroupBy(std => std.Text)
                                .Select(group => (group.Key, group.ToList()));
                            // An empty source list yields no groups, so no dictionary key is added
                            // for that type.
                            if (standardDataList != null && standardDataList.Count() != 0)
                            {
                                List<GroupCadiyStdExportImportData> groupDatas = new List<GroupCadiyStdExportImportData>();
                                // The list is added to the map before it is filled; the map holds
                                // this same list, so the groups added below appear in it.
                                CadiyStdGroupedData.Add(stdType, groupDatas);
                                foreach ((string modelName, List<_2xStandard> standardDatas) in standardDataList)
                                {
                                    GroupCadiyStdExportImportData groupData = new GroupCadiyStdExportImportData();
                                    groupData.GroupName = modelName;
                                    groupData.StandardType = stdType;
                                    foreach (_2xStandard standardData in standardDatas)
                                    {
                                        // Each item repeats its type and group name, so one item
                                        // on its own shows where it belongs.
                                        CadiyStdExportImportData cadiyStdData = new CadiyStdExportImportData();
                                        cadiyStdData.StandardType = stdType;
                                        cadiyStdData.GroupName = modelName;
                                        cadiyStdData.StandardData = standardData;
                                        groupData.GroupModels.Add(cadiyStdData);
                                    }
                                    groupDatas.Add(groupData);

                                }
                            }
                        }
                        break;
                    case StandardType.eStandardTypeDiyMaterial:
                        // Materials are grouped on the raw Group value and only then turned into a
                        // display name. Two different Group values that map to the same name
                        // therefore stay separate groups that share a GroupName.
                        List<(string ModelName, List<DiyMaterialInfo> StandardList)> standardDiyDataList = stdManager.ListDiyMaterial.GroupBy(std => std.Group)
                .Select(group => (CsvDealingLanguage.getDiyMaterialGroupName(group.Key), group.ToList())).ToList();
                        if (standardDiyDataList != null && standardDiyDataList.Count() != 0)
                        {
                            List<GroupCadiyStdExportImportData> groupDatas = new List<GroupCadiyStdExportImportData>();
                            CadiyStdGroupedData.Add(stdType, groupDatas);
                            foreach ((string modelName, List<DiyMaterialInfo> standardDatas) in standardDiyDataList)
                            {
                                GroupCadiyStdExportImportData groupData = new GroupCadiyStdExportImportData();
                                groupData.GroupName = modelName;
                                groupData.StandardType = stdType;
                                foreach (DiyMaterialInfo standardData in standardDatas)
                                {
                                    CadiyStdExportImportData cadiyStdData = new CadiyStdExportImportData();
                                    cadiyStdData.StandardType = stdType;
                                    cadiyStdData.GroupName = modelName;
                                    cadiyStdData.StandardData = standardData;
                                    groupData.GroupModels.Add(cadiyStdData);
                                }
                                groupDatas.Add(groupData);
                            }
                        }
                        break;
                    case StandardType.eStandardTypePolygon:
                        // Polygon entries come from ListOtherObject and are grouped by GenreName
                        // instead of Text.
                        List<(string ModelName, List<_2xStandardInportModel> StandardList)> standardOtherDataList = stdManager.ListOtherObject.GroupBy(std => std.GenreName)
                .Select(group => (group.Key, group.ToList())).ToList();
                        if (standardOtherDataList != null && standardOtherDataList.Count() != 0)
                        {
                            List<GroupCadiyStdExportImportData> groupDatas = new List<GroupCadiyStdExportImportData>();
                            CadiyStdGroupedData.Add(stdType, groupDatas);
                            foreach ((string modelName, List<_2xStandardInportModel> standardDatas) in standardOtherDataList)
                            {
                                GroupCadiyStdExportImportData groupData = new GroupCadiyStdExportImportData();
                                groupData.GroupName = modelName;
                                groupData.StandardType = stdType;
                                foreach (_2xStandardInportModel standardData in standardDatas)
                                {
                                    CadiyStdExportImportData cadiyStdData = new CadiyStdExportImportData();
                                    cadiyStdData.StandardType = stdType;
                                    cadiyStdData.GroupName = modelName;
                                    cadiyStdData.StandardData = standardData;
                                    groupData.GroupModels.Add(cadiyStdData);
                                }
                                groupDatas.Add(groupData);
                            }
                        }
                        break;
                }

            }
        }

        /// <summary>
        /// Maps the five list-backed types to their manager lists. Every other type, including DIY
        /// material and polygon, returns null; the constructor handles those two from their own
        /// lists.
        /// </summary>
        private List<_2xStandard> GetStandardList(StandardType stdType, _2xStandardManager stdManager)
        {
            switch (stdType)
            {
                case StandardType.eStandardTypeLumber:
                    return stdManager.ListLumber;
                case StandardType.eStandardTypePineBoard:
                    return stdManager.ListPineBoard;
                case StandardType.eStandardTypePlywood:
                    return stdManager.ListPlywood;
                case StandardType.eStandardTypeCylinder:
                    return stdManager.ListCylinder;
                case StandardType.eStandardTypeRoundBoard:
                    return stdManager.ListRoundBoard;
                default:
                    return null;
                    
            }
        }

    }
    #endregion
}
