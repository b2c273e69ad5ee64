/*
 * Groups standard-data items under one standard type for export and import. Each constructor wraps
 * every item of its input list in a new CadiyStdExportImportData entry, stores the item as that
 * entry's StandardData, and adds the entry to GroupModels in input order. The group's own
 * StandardType is always set from the stType argument.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using static caDiy3D.caDiy3D_ExportImportStandardDataInfo;


namespace caDiy3D
{
    public class GroupCadiyStdExportImportData
    {
        /// <summary>
        /// Every constructor creates this list, so GroupModels is non-null unless the setter is
        /// given null.
        /// </summary>
        private List<CadiyStdExportImportData> m_GroupModels;
        public List<CadiyStdExportImportData> GroupModels
        {
            get { return m_GroupModels; }
            set { m_GroupModels = value; }
        }



        private StandardType m_StandardType;
        public StandardType StandardType
        {
            get { return m_StandardType; }
            set { m_StandardType = value; }
        }

        public string GroupName { get; set; }   


        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            // Copying the delegate to a local before the null check keeps a handler that is
            // removed in between from being invoked as null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        public GroupCadiyStdExportImportData()
        {
            m_GroupModels = new List<CadiyStdExportImportData>();


        }

        /// <summary>
        /// A null list throws at the foreach. An empty list leaves GroupModels empty, with
        /// StandardType still set.
        /// </summary>
        public GroupCadiyStdExportImportData(List<_2xStandard> lstStandardDat, StandardType stType)
        {
            m_GroupModels = new List<CadiyStdExportImportData>();
            foreach (_2xStandard stdInfo in lstStandardDat)
            {
                CadiyStdExportImportData stData = new CadiyStdExportImportData();
                // Each entry keeps the item's own StandardType, so entries may differ from the
                // group's stType.
                stData.StandardType = stdInfo.StandardType;

                stData.StandardData = stdInfo;
                m_GroupModels.Add(stData);
            }

            m_StandardType = stType;
        }


        public GroupCadiyStdExportImportData(List<DiyMaterialInfo> lstStandardDat, StandardType stType)
        {
            m_GroupModels = new List<CadiyStdExportImportData>();
            foreach (DiyMaterialInfo stdInfo in lstStandardDat)
            {
                CadiyStdExportImportData stData = new CadiyStdExportImportData();
                // Unlike the _2xStandard constructor, this one stamps stType on every entry,
                // whatever the item holds.
                stData.StandardType = stType;

                stData.StandardData = stdInfo;
                m_GroupModels.Add(stData);
            }

            m_StandardType = stType;
        }




        public GroupCadiyStdExportImportData(List<_2xStandardInportModel> lstStandardDat, StandardType stType)
        {
            m_GroupModels = new List<CadiyStdExportImportData>();
            foreach (_2xStandardInportModel stdInfo in lstStandardDat)
            {
                CadiyStdExportImportData stData = new CadiyStdExportImportData();
                // As with DiyMaterialInfo, every entry gets stType.
                stData.StandardType = stType;

                stData.StandardData = stdInfo;
                m_GroupModels.Add(stData);
            }

            m_StandardType = stType;
        }
    }
}
