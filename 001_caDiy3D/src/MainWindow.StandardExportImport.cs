/*
 * Imports and exports standard sets for the main window, and provides helpers for the
 * standard-model panels. A standard-format import runs the file through _2xStandardExportImport,
 * loads the result into a fresh _2xStandardSetData, and then either merges it into the selected
 * set or registers it as a new set in ComboBoxStandardSet. Export shows CadiyStdExportWindow to
 * get the export type and path, then returns the bytes built by _2xStandardExportImport. CSV
 * export builds the whole text in memory, section by section, before asking for a file path. The
 * remaining helpers map a StandardType to its tree view or model list, fill the panels only when
 * they are empty, and work out which type buttons and edit buttons are shown.
 */
using Microsoft.VisualBasic.FileIO;
using Net3dBool;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Media3D;
using System.Xml.Linq;
using System.Windows.Threading;
using System.Security.Cryptography;

namespace caDiy3D
{
    public partial class MainWindow
    {
        # region CADIYSTD_StandardProc_from_W_MenuProc
        /// <summary>
        /// Returns true only when the import succeeds and the tree-view rebuild succeeds too.
        /// isMaxResgistError is true only when a new import hits the set-count limit, so the caller
        /// can tell that failure apart from a bad file. An eImportType that is neither NewImport
        /// nor MergeImport still loads the file but returns false.
        /// </summary>
        private bool IsSetImportProcessSuccess_CADIYSTD(string loadFilePath, eImportType dataImportType, ref _2xStandardSetData selectedDataSet, ref bool isMaxResgistError)
        {
            // The caller's ref value is reset first, so a true left over from an earlier call
            // cannot be reported for a failure that has nothing to do with the limit.
            isMaxResgistError = false;
            if (dataImportType == eImportType.NewImport)
            {
                _2xStandardSetData selectedSetInfo = new _2xStandardSetData();
                // selectedSetInfo is used only for the limit check, and the ID it receives is
                // discarded. The new set gets its real ID later from
                // m_StandardSetInfo.GetNewStandardSetID.
                isMaxResgistError = CheckSetsMaxCountAndUpdateNewID(ref selectedSetInfo, true);
                if (isMaxResgistError == true)
                {
                    // This return comes before the cursor is changed, so it is the only early exit
                    // that needs no cursor reset.
                    return false;
                }
            }
            bool blRet = false;
            // From here on, every return path sets this.Cursor back to null, so the wait cursor
            // cannot stay on after a failure.
            this.Cursor = Cursors.Wait;
            _2xUtility.DoEvents();
            // A non-empty string from StdImportProcess means failure. The message itself is not
            // shown or passed on from here.
            string message = _2xStandardExportImport.StdImportProcess(loadFilePath, true);
            if (!String.IsNullOrEmpty(message))
            {
                this.Cursor = null;
                return false;
            }
            // The set is read from the path returned by GetTemporaryStandardFilePath, and this
            // happens only after StdImportProcess has reported success.
            string tempfilePath = _2xStandardExportImport.GetTemporaryStandardFilePath();
            _2xStandardSetData newStdSet = new _2xStandardSetData();
            message = newStdSet.LoadSetData(tempfilePath);
            if (!String.IsNullOrEmpty(message))
            {
                this.Cursor = null;
                return blRet;
            }
            // In a merge, newStdSet is only a source. Standard, DIY and parts models are copied
            // from its manager into selectedDataSet in that order, the result is saved, and the
            // tree is rebuilt from selectedDataSet. newStdSet is then dropped.
            if (dataImportType == eImportType.MergeImport)
            {
                _2xStandardManager targetStandardManager = newStdSet.StandardSetDataManager;
                MergeImportedStandardModels(targetStandardManager, ref selectedDataSet);
                MergeImportedDiyModels(targetStandardManager, ref selectedDataSet);
                MergeImportedPartsModels(targetStandardManager, ref selectedDataSet);
                SaveMergedSetData(selectedDataSet);
                blRet = UpdateTreeViewWithSetData(selectedDataSet, false);
            }
            else if (dataImportType == eImportType.NewImport)
            {
                blRet = IsNewSetImportSuccess_CADIYSTD(loadFilePath, ref newStdSet, ref selectedDataSet);
            }
            this.Cursor = null;
            return blRet;
        }

        /// <summary>
        /// Saves a set that imported data was merged into. When the save succeeds, the reload makes
        /// the in-memory set match what was written to disk before the tree view is rebuilt from it.
        /// Otherwise the merged data stays in memory, marked as edited and unsaved.
        /// </summary>
        private void SaveMergedSetData(_2xStandardSetData selectedDataSet)
        {
            if (String.IsNullOrEmpty(selectedDataSet.SaveSetData()))
            {
                selectedDataSet.LoadSetData();
                selectedDataSet.HasSaved = true;
                selectedDataSet.IsEdited = false;
            }
            else
            {
                selectedDataSet.HasSaved = false;
                selectedDataSet.IsEdited = true;
                m_StandardEdited = true;
            }
        }

        /// <summary>
        /// Registers the loaded import as a new custom set and selects it. The set name is the file
        /// name without its extension, so "C:\sets\Garden.xyz" becomes "Garden". The set's file
        /// path is derived from the freshly issued ID. The set is added to m_StandardSetInfo and
        /// inserted into the combo box even when the save fails, and the return value only reports
        /// whether UpdateTreeViewWithSetData succeeded.
        /// </summary>
        private bool IsNewSetImportSuccess_CADIYSTD(string loadFilePath, ref _2xStandardSetData newStdSet, ref _2xStandardSetData selectedDataSet)
        {
            string setName = Path.GetFileNameWithoutExtension(loadFilePath);
            newStdSet.StandardSetName = setName;
            newStdSet.StandardSetID = m_StandardSetInfo.GetNewStandardSetID();
            newStdSet.StandardSetFilePath = _2xStandardSetManager.GetCustomDataSetFilePathFromSetID(newStdSet.StandardSetID);
            string saveMessage = newStdSet.SaveSetData();
            // A failed save keeps the imported data in memory, marked as edited, so that a later
            // save writes it; the tree view is then built from memory.
            if (!String.IsNullOrEmpty(saveMessage))
            {
                newStdSet.IsEdited = true;
                newStdSet.IsLoaded = true;
                m_StandardEdited = true;
            }
            else
            {
                // Once the save succeeds, the set is reloaded from the file it was just written
                // to, so the data shown comes from disk and not from the temporary import.
                newStdSet.LoadSetData();
                newStdSet.IsEdited = false;
            }

            m_StandardSetInfo.AddStandardSet(newStdSet);
            int setComboBoxInsertIndex = GetStandardSetComboBoxInsertIndex();
            // The combo box, m_CurrentSelectedSet and m_Settings.SelectedStandardSetID are all
            // pointed at the new set, so the UI selection and the stored setting agree.
            ComboBoxStandardSet.Items.Insert(setComboBoxInsertIndex, newStdSet);
            ComboBoxStandardSet.SelectedIndex = setComboBoxInsertIndex;
            m_CurrentSelectedSet = ComboBoxStandardSet.SelectedIndex;
            m_Settings.SelectedStandardSetID = newStdSet.StandardSetID;

            return UpdateTreeViewWithSetData(newStdSet, false);
        }

        /// <summary>
        /// Shows the export dialog and fills destination with the export bytes. The returned text
        /// is empty both on success and when the user cancels or gives no path, so callers must
        /// check filePath and destination to tell these apart. destination is left untouched unless
        /// the export call is reached.
        /// </summary>
        private string ExportProcess_CADIYSTD(_2xStandardSetData stdSetData, ref byte[] destination, ref string filePath)
        {
            string result_text = "";
            // The preset manager is loaded on demand because the export window's constructor takes
            // m_PresetDataManager.
            if (m_PresetDataManager == null)
            {
                LoadPresetData();
            }
            eExportType latest_export_type = caDiy3D.eExportType.ExportAll;
            m_CadiyStdExportWindow = new CadiyStdExportWindow(m_StandardManager, m_PresetDataManager);
            try
            {
                m_CadiyStdExportWindow.Owner = this;

                // In tablet mode the dialog is maximised and kept on top, and its maximise/restore
                // button is hidden.
                if (m_IsTabletMode)
                {
                    m_CadiyStdExportWindow.Activate();
                    m_CadiyStdExportWindow.WindowState = WindowState.Maximized;
                    m_CadiyStdExportWindow.Topmost = true;
                    m_CadiyStdExportWindow.ShowMaxRestoreButton = false;
                }

                if (m_CadiyStdExportWindow.ShowDialog() == false) return result_text;
                if (m_CadiyStdExportWindow == null) return result_text;
                // ExportAll is only the starting value, and it is replaced by the user's choice
                // once the dialog returns true.
                latest_export_type = m_CadiyStdExportWindow.ExportType;
                filePath = m_CadiyStdExportWindow.ExportFilePath;
                if (string.IsNullOrEmpty(filePath)) return result_text;

                Mouse.OverrideCursor = Cursors.Wait;
                _2xUtility.DoEvents();
                // For ExportSelected, the chosen items are first saved through
                // SaveSelectionStandardFile. getStandardExportData is then called with the same
                // export type.
                if (latest_export_type == caDiy3D.eExportType.ExportSelected)
                {
                    _2xStandardExportImport.SaveSelectionStandardFile(GetSelectedExportData(), stdSetData);
                }
                destination = _2xStandardExportImport.getStandardExportData(out result_text, latest_export_type, stdSetData);
                return result_text;
            }
            finally
            {
                // The finally block clears the window field and the override cursor on every exit,
                // whether the method returns early, returns normally or throws.
                m_CadiyStdExportWindow = null;
                Mouse.OverrideCursor = null;
            }
        }
        #endregion
        #region CSV_Helpers_from_ImPortExport.cs
        /// <summary>
        /// Maps a DIY material type to the type ID written in the CSV. Each standard variant shares
        /// an ID with its custom variant, for example diyMatTypeSteelMaterial1 and
        /// diyMatTypeSteelMaterialC1 both give SteelMaterial1. Any type without a case keeps the
        /// starting value WaveBoard1.
        /// </summary>
        private CsvTypeID GetDiyCsvTypeID(DiyMaterialType typeDiyMaterial)
        {
            CsvTypeID csvTypeID = CsvTypeID.WaveBoard1;
            switch (typeDiyMaterial)
            {
                case DiyMaterialType.diyMatTypeWireMesh1: csvTypeID = CsvTypeID.WireMesh1; break;
                case DiyMaterialType.diyMatTypeWireMesh2: csvTypeID = CsvTypeID.WireMesh2; break;
                case DiyMaterialType.diyMatTypeWireMesh3: csvTypeID = CsvTypeID.WireMesh3; break;
                case DiyMaterialType.diyMatTypeWaveBoard1: csvTypeID = CsvTypeID.WaveBoard1; break;
                case DiyMaterialType.diyMatTypeWaveBoard2: csvTypeID = CsvTypeID.WaveBoard2; break;
                case DiyMaterialType.diyMatTypeSteelMaterial1:
                case DiyMaterialType.diyMatTypeSteelMaterialC1: csvTypeID = CsvTypeID.SteelMaterial1; break;
                case DiyMaterialType.diyMatTypeSteelMaterial2:
                case DiyMaterialType.diyMatTypeSteelMaterialC2: csvTypeID = CsvTypeID.SteelMaterial2; break;
                case DiyMaterialType.diyMatTypeSteelMaterial3:
                case DiyMaterialType.diyMatTypeSteelMaterialC3: csvTypeID = CsvTypeID.SteelMaterial3; break;
                case DiyMaterialType.diyMatTypeAlumiMaterial1:
                case DiyMaterialType.diyMatTypeAlumiMaterialC1: csvTypeID = CsvTypeID.AlumiMaterial1; break;
                case DiyMaterialType.diyMatTypeAlumiMaterial2:
                case DiyMaterialType.diyMatTypeAlumiMaterialC2: csvTypeID = CsvTypeID.AlumiMaterial2; break;
                case DiyMaterialType.diyMatTypeAlumiMaterial3:
                case DiyMaterialType.diyMatTypeAlumiMaterialC3: csvTypeID = CsvTypeID.AlumiMaterial3; break;
                case DiyMaterialType.diyMatTypeAlumiMaterial4:
                case DiyMaterialType.diyMatTypeAlumiMaterialC4: csvTypeID = CsvTypeID.AlumiMaterial4; break;
                case DiyMaterialType.diyMatTypeSteelMaterial5:
                case DiyMaterialType.diyMatTypeSteelMaterialC5: csvTypeID = CsvTypeID.SteelMaterial5; break;
                case DiyMaterialType.diyMatTypeSteelMaterial6:
                case DiyMaterialType.diyMatTypeSteelMaterialC6: csvTypeID = CsvTypeID.SteelMaterial6; break;
                case DiyMaterialType.diyMatTypeSteelMaterial7:
                case DiyMaterialType.diyMatTypeSteelMaterialC7: csvTypeID = CsvTypeID.SteelMaterial7; break;
                case DiyMaterialType.diyTubeMaterial1:
                case DiyMaterialType.diyTubeMaterialCustom1: csvTypeID = CsvTypeID.TubeMaterial1; break;
                case DiyMaterialType.diyTubeMaterial2:
                case DiyMaterialType.diyTubeMaterialCustom2: csvTypeID = CsvTypeID.TubeMaterial2; break;
                case DiyMaterialType.diyTubeMaterial3:
                case DiyMaterialType.diyTubeMaterialCustom3: csvTypeID = CsvTypeID.TubeMaterial3; break;
                case DiyMaterialType.diyTubeMaterial4:
                case DiyMaterialType.diyTubeMaterialCustom4: csvTypeID = CsvTypeID.TubeMaterial4; break;
            }
            return csvTypeID;
        }

        /// <summary>
        /// Builds the whole CSV for a set into csv_text. It writes a version line, then the
        /// lumber/pine-board/plywood section, then the cylinder/round-board section, then the
        /// wire-mesh, corrugated-sheet and steel/tube DIY sections. Each section has a title line
        /// and a header line, even when it has no rows. export_count adds to the caller's value, so
        /// it should start at zero. When nothing is counted, the no-data message is returned and
        /// filePath is left untouched. Otherwise filePath receives the dialog's choice and the
        /// result is empty.
        /// </summary>
        private string ExportProcess_CSV(_2xStandardSetData stdSetData, ref StringBuilder csv_text, ref int export_count, ref string filePath)
        {
            string result_text = "";
            this.Cursor = Cursors.Wait;
            _2xUtility.DoEvents();

            // The version number follows the word with no separator, so a CSV_FILE_VERSION of 3
            // gives "Version3".
            csv_text.Append("Version" + CSV_FILE_VERSION.ToString() + "\r\n");

            // 木材・パイン板・合板
            csv_text.Append(caDiy3D.Properties.Resources.ImportCsvWindowLumber +
                            "・" +
                            caDiy3D.Properties.Resources.ImportCsvWindowPboard +
                            "・" +
                            caDiy3D.Properties.Resources.ImportCsvWindowPlywood +
                            "\r\n");

            csv_text.Append(CsvDealingLanguage.getLumberHeader + "\r\n");

            List<_2xStandard> tmp_list = stdSetData.StandardSetDataManager.ListLumber;
            GetLumberPineBoardPlywoodCSVData(tmp_list, CsvTypeID.Lumber, ref csv_text, ref export_count);
            tmp_list = stdSetData.StandardSetDataManager.ListPineBoard;
            GetLumberPineBoardPlywoodCSVData(tmp_list, CsvTypeID.PineBoard, ref csv_text, ref export_count);
            tmp_list = stdSetData.StandardSetDataManager.ListPlywood;
            GetLumberPineBoardPlywoodCSVData(tmp_list, CsvTypeID.Plywood, ref csv_text, ref export_count);

            // 丸太・丸型パネル
            csv_text.Append(",\r\n");
            csv_text.Append(caDiy3D.Properties.Resources.ImportCsvWindowCylinder +
                            "・" +
                            caDiy3D.Properties.Resources.ImportCsvWindowRboard +
                            "\r\n");
            csv_text.Append(CsvDealingLanguage.getRoundBoardHeader + "\r\n");

            tmp_list = stdSetData.StandardSetDataManager.ListCylinder;
            GetCylinderRoundBoardCSVData(tmp_list, CsvTypeID.Cylinder, ref csv_text, ref export_count);
            tmp_list = stdSetData.StandardSetDataManager.ListRoundBoard;
            GetCylinderRoundBoardCSVData(tmp_list, CsvTypeID.RoundBoard, ref csv_text, ref export_count);


            // DIYマテリアル
            System.Text.StringBuilder wirebuilder = new System.Text.StringBuilder();
            System.Text.StringBuilder sheetbuilder = new System.Text.StringBuilder();
            System.Text.StringBuilder diybuilder = new System.Text.StringBuilder();

            // ワイヤーメッシュ
            wirebuilder.Append(",\r\n");
            wirebuilder.Append(caDiy3D.Properties.Resources.ImportCsvWindowWireMeshCustom + "\r\n");
            wirebuilder.Append(CsvDealingLanguage.getWireMeshDIYCustomHeader + "\r\n");

            // 波板ボード
            sheetbuilder.Append(",\r\n");
            sheetbuilder.Append(caDiy3D.Properties.Resources.ImportCsvWindowSheetTypeHeader + "\r\n");
            sheetbuilder.Append(CsvDealingLanguage.getCorogetedSheetHeader + "\r\n");

            // 鋼材・アルミ材・鋼管・アルミ管
            diybuilder.Append(",\r\n");
            diybuilder.Append(caDiy3D.Properties.Resources.ImportCsvWindowDIYtypeHeader + "\r\n");
            diybuilder.Append(CsvDealingLanguage.getDIYCustomHeaer + "\r\n");

            foreach (DiyMaterialInfo item in stdSetData.StandardSetDataManager.ListDiyMaterial)
            {
                // Only custom DIY materials are exported, and built-in ones are skipped.
                if (IsCustomDIYMaterial(item))
                {
                    CsvTypeID csvType = GetDiyCsvTypeID(item.Type);

                    // These range tests depend on the numeric order of the CsvTypeID values. A
                    // type ID that falls outside all three ranges is not written and not counted.
                    if ((int)csvType >= (int)CsvTypeID.WaveBoard1 && (int)csvType <= (int)CsvTypeID.WaveBoard2)
                    {
                        GetDiyMaterialCSVData(item, csvType, ref sheetbuilder, ref export_count);
                    }
                    else if ((int)csvType >= (int)CsvTypeID.WireMesh1 && (int)csvType <= (int)CsvTypeID.WireMesh3)
                    {
                        GetDiyMaterialCSVData(item, csvType, ref wirebuilder, ref export_count);
                    }
                    else if (((int)csvType >= (int)CsvTypeID.SteelMaterial1 && (int)csvType <= (int)CsvTypeID.SteelMaterial7) || ((int)csvType >= (int)CsvTypeID.TubeMaterial1 && (int)csvType <= (int)CsvTypeID.TubeMaterial4))
                    {
                        GetDiyMaterialCSVData(item, csvType, ref diybuilder, ref export_count);
                    }
                }
            }

            csv_text.Append(wirebuilder.ToString());
            csv_text.Append(sheetbuilder.ToString());
            csv_text.Append(diybuilder.ToString());

            this.Cursor = null;

            // The count includes rows from the earlier sections as well as DIY rows, so a set with
            // only lumber still counts as having data.
            if (export_count <= 0)
            {
                result_text = caDiy3D.Properties.Resources.mainWindowStandardnoStdData;
                return result_text;
            }

            // ファイル選択ダイアログ表示
            filePath = SelectExportFilePath(caDiy3D.Properties.Resources.mainWindowStandardcsvFilter, stdSetData);
            if (String.IsNullOrEmpty(filePath))
            {
                return result_text;
            }

            return result_text;
        }

        /// <summary>
        /// Writes one CSV row per model in the format shared by lumber, pine board and plywood.
        /// Each row holds the type ID, the quoted name, the texture number, the #rrggbb colour, the
        /// sizes, the unit price, a weight value and the quoted remarks. Quotes inside text are
        /// doubled, so a"b is written as "a""b".
        /// </summary>
        private void GetLumberPineBoardPlywoodCSVData(List<_2xStandard> standard_list, CsvTypeID csvTypeID, ref StringBuilder csv_text, ref int export_count)
        {
            foreach (_2xStandard item in standard_list)
            {
                csv_text.Append(((int)csvTypeID).ToString());
                csv_text.Append(",\"" + item.Text.Replace("\"", "\"\"") + "\"");
                csv_text.Append("," + item.TextureNo.ToString());
                // Each colour channel is scaled to 0–255 and written as two lowercase hex digits.
                // Math.Round rounds halves to even, so R=0.5 gives 127.5, which rounds to 128 and
                // is written as "80".
                csv_text.Append(",#" + ((int)Math.Round((double)(item.Diffuse.R * 255))).ToString("x2") + ((int)Math.Round((double)(item.Diffuse.G * 255))).ToString("x2") + ((int)Math.Round((double)(item.Diffuse.B * 255))).ToString("x2"));
                // Sizes are multiplied by 1000 and rounded to one decimal using the invariant
                // culture, so the decimal point is always '.'. Size.Y is written before Size.X, so
                // the columns run Y, X, Z.
                csv_text.Append("," + Math.Round((item.Size.Y * 1000), 1).ToString(CultureInfo.InvariantCulture));
                csv_text.Append("," + Math.Round((item.Size.X * 1000), 1).ToString(CultureInfo.InvariantCulture));
                csv_text.Append("," + Math.Round((item.Size.Z * 1000), 1).ToString(CultureInfo.InvariantCulture));
                csv_text.Append("," + item.UnitPrice.ToString(CultureInfo.InvariantCulture));
                // The product of the three sizes is scaled by 1,000,000. For example, 0.038 ×
                // 0.089 × 1.82 gives 6155.24, and with a SpecificGravity of 0.5 the weight column
                // shows 3078.
                float volume = item.Size.X * item.Size.Y * item.Size.Z * 1000 * 1000;
                csv_text.Append("," + Math.Round(volume * item.SpecificGravity).ToString());
                csv_text.Append(",\"" + item.Remarks.Replace("\"", "\"\"") + "\"");
                csv_text.Append("\r\n");
                export_count++;
            }
        }

        /// <summary>
        /// Writes rows for cylinders and round boards. Only Size.X and Size.Z are written, and the
        /// weight treats Size.X as the diameter of a circular cross-section with Size.Z as its
        /// length.
        /// </summary>
        private void GetCylinderRoundBoardCSVData(List<_2xStandard> standard_list, CsvTypeID csvTypeID, ref StringBuilder csv_text, ref int export_count)
        {
            foreach (_2xStandard item in standard_list)
            {
                csv_text.Append(((int)csvTypeID).ToString());
                csv_text.Append(",\"" + item.Text.Replace("\"", "\"\"") + "\"");
                csv_text.Append("," + item.TextureNo.ToString());
                csv_text.Append(",#" + ((int)Math.Round((double)(item.Diffuse.R * 255))).ToString("x2") + ((int)Math.Round((double)(item.Diffuse.G * 255))).ToString("x2") + ((int)Math.Round((double)(item.Diffuse.B * 255))).ToString("x2"));
                csv_text.Append("," + Math.Round((item.Size.X * 1000), 1).ToString(CultureInfo.InvariantCulture));
                csv_text.Append("," + Math.Round((item.Size.Z * 1000), 1).ToString(CultureInfo.InvariantCulture));
                csv_text.Append("," + item.UnitPrice.ToString(CultureInfo.InvariantCulture));
                // For example, X=0.1 and Z=2 give a radius of 0.05, an area of π·0.0025 ≈
                // 0.007854, and 0.015708 after multiplying by the length. Scaled by 1,000,000 that
                // is 15708, and a SpecificGravity of 0.6 makes the weight column 9425.
                float volume = (float)Math.Pow(item.Size.X / 2, 2) * (float)Math.PI * item.Size.Z * 1000 * 1000;
                csv_text.Append("," + Math.Round(volume * item.SpecificGravity).ToString());
                csv_text.Append(",\"" + item.Remarks.Replace("\"", "\"\"") + "\"");
                csv_text.Append("\r\n");
                export_count++;
            }
        }

        /// <summary>
        /// Writes one DIY material row whose column layout depends on the CSV type. Wave boards get
        /// colour, transparency and specular values. Steel and tube materials get thickness and
        /// three sizes. Wire meshes get colour, thickness and pitch. Any other type ID writes
        /// nothing and leaves export_count unchanged.
        /// </summary>
        private void GetDiyMaterialCSVData(DiyMaterialInfo info, CsvTypeID csvTypeID, ref StringBuilder csv_text, ref int export_count)
        {
            switch (csvTypeID)
            {
                case CsvTypeID.WaveBoard1:
                case CsvTypeID.WaveBoard2:
                    csv_text.Append(((int)csvTypeID).ToString());
                    csv_text.Append(",\"" + info.Name.Replace("\"", "\"\"") + "\"");
                    csv_text.Append(",#" + ((int)Math.Round((double)(info.Color.R * 255))).ToString("x2") + ((int)Math.Round((double)(info.Color.G * 255))).ToString("x2") + ((int)Math.Round((double)(info.Color.B * 255))).ToString("x2"));
                    // Transparency is stored as 1 minus alpha, as a percentage, so an alpha of 0.8
                    // writes 20. The next column writes Speculer as a percentage in the same way.
                    csv_text.Append("," + Math.Round((double)((1 - info.Color.A) * 100)).ToString());
                    csv_text.Append("," + Math.Round((double)(info.Speculer * 100)).ToString());
                    csv_text.Append("," + Math.Round((info.Size.X * 1000), 1).ToString(CultureInfo.InvariantCulture));
                    csv_text.Append("," + Math.Round((info.Size.Z * 1000), 1).ToString(CultureInfo.InvariantCulture));
                    csv_text.Append("," + info.Price.ToString(CultureInfo.InvariantCulture));
                    csv_text.Append("," + info.Weight.ToString(CultureInfo.InvariantCulture));
                    csv_text.Append(",\"" + info.Remarks.Replace("\"", "\"\"") + "\"");
                    csv_text.Append("\r\n");
                    export_count++;
                    break;
                case CsvTypeID.SteelMaterial1:
                case CsvTypeID.SteelMaterial2:
                case CsvTypeID.SteelMaterial3:
                case CsvTypeID.AlumiMaterial1:
                case CsvTypeID.AlumiMaterial2:
                case CsvTypeID.AlumiMaterial3:
                case CsvTypeID.AlumiMaterial4:
                case CsvTypeID.SteelMaterial5:
                case CsvTypeID.SteelMaterial6:
                case CsvTypeID.SteelMaterial7:
                case CsvTypeID.TubeMaterial1:
                case CsvTypeID.TubeMaterial2:
                case CsvTypeID.TubeMaterial3:
                case CsvTypeID.TubeMaterial4:
                    csv_text.Append(((int)csvTypeID).ToString());
                    csv_text.Append(",\"" + info.Name.Replace("\"", "\"\"") + "\"");
                    csv_text.Append("," + Math.Round((info.Thickness * 1000), 1).ToString(CultureInfo.InvariantCulture));
                    csv_text.Append("," + Math.Round((info.Size.X * 1000), 1).ToString(CultureInfo.InvariantCulture));
                    csv_text.Append("," + Math.Round((info.Size.Z * 1000), 1).ToString(CultureInfo.InvariantCulture));
                    // The separator is always written, but the Y value after it is left out for
                    // diyMatTypeSteelMaterial2 and diyMatTypeAlumiMaterial2. Those rows therefore
                    // keep the same column count, with one column empty.
                    csv_text.Append(",");
                    // This test checks info.Type itself and not the CSV type ID, so it picks out
                    // exactly those two enum values.
                    if (info.Type != DiyMaterialType.diyMatTypeSteelMaterial2 && info.Type != DiyMaterialType.diyMatTypeAlumiMaterial2)
                        csv_text.Append(Math.Round((info.Size.Y * 1000), 1).ToString(CultureInfo.InvariantCulture));
                    csv_text.Append("," + info.Price.ToString(CultureInfo.InvariantCulture));
                    csv_text.Append(",\"" + info.Remarks.Replace("\"", "\"\"") + "\"");
                    csv_text.Append("\r\n");
                    export_count++;
                    break;
                case CsvTypeID.WireMesh1:
                case CsvTypeID.WireMesh2:
                case CsvTypeID.WireMesh3:
                    csv_text.Append(((int)csvTypeID).ToString());
                    csv_text.Append(",\"" + info.Name.Replace("\"", "\"\"") + "\"");
                    csv_text.Append(",#" + ((int)Math.Round((double)(info.Color.R * 255))).ToString("x2") + ((int)Math.Round((double)(info.Color.G * 255))).ToString("x2") + ((int)Math.Round((double)(info.Color.B * 255))).ToString("x2"));
                    // Thickness keeps three decimals here instead of one, so a value of 0.00125 is
                    // written as 1.25.
                    csv_text.Append("," + Math.Round((info.Thickness * 1000), 3).ToString(CultureInfo.InvariantCulture));
                    csv_text.Append("," + Math.Round((info.Pitch * 1000), 1).ToString(CultureInfo.InvariantCulture));
                    csv_text.Append("," + Math.Round((info.Size.X * 1000), 1).ToString(CultureInfo.InvariantCulture));
                    csv_text.Append("," + Math.Round((info.Size.Z * 1000), 1).ToString(CultureInfo.InvariantCulture));
                    csv_text.Append("," + info.Price.ToString(CultureInfo.InvariantCulture));
                    csv_text.Append("," + info.Weight.ToString(CultureInfo.InvariantCulture));
                    csv_text.Append(",\"" + info.Remarks.Replace("\"", "\"\"") + "\"");
                    csv_text.Append("\r\n");
                    export_count++;
                    break;
            }
        }
        #endregion
        #region OtherHelpers
        /// <summary>
        /// Returns true and shows a warning when more than one process shares this process's name.
        /// The list includes the current process, so a count of 1 means only this instance is
        /// running.
        /// </summary>
        private bool IsMultipleRunning(string messageToDisplay)
        {
            //不正起動チェック
            Process[] ps = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);

            if (ps.Length > 1)
            {
                CustomMessageBox.Show(this, messageToDisplay, caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Warning);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the tree view for the five tree-based standard types. DIY material, polygon and
        /// any other type give null.
        /// </summary>
        private TreeView GetTreeViewFromType(StandardType standard_type)
        {
            TreeView tree_view = null;
            switch (standard_type)
            {
                case StandardType.eStandardTypeLumber:
                    tree_view = treeView_Lumber;
                    break;
                case StandardType.eStandardTypePineBoard:
                    tree_view = treeView_PineBoard;
                    break;
                case StandardType.eStandardTypePlywood:
                    tree_view = treeView_Plywood;
                    break;
                case StandardType.eStandardTypeCylinder:
                    tree_view = treeView_Cylinder;
                    break;
                case StandardType.eStandardTypeRoundBoard:
                    tree_view = treeView_RoundBoard;
                    break;
            }
            return tree_view;
        }

        /// <summary>
        /// Looks the list up in m_StandardManager, the window's current manager, and not in any
        /// particular set's manager. Types without a tree give null.
        /// </summary>
        private List<_2xStandard> GetSearchModelListFromType(StandardType standard_type)
        {
            List<_2xStandard> std_list = null;
            switch (standard_type)
            {
                case StandardType.eStandardTypeLumber:
                    std_list = m_StandardManager.ListLumber;
                    break;
                case StandardType.eStandardTypePineBoard:
                    std_list = m_StandardManager.ListPineBoard;
                    break;
                case StandardType.eStandardTypePlywood:
                    std_list = m_StandardManager.ListPlywood;
                    break;
                case StandardType.eStandardTypeCylinder:
                    std_list = m_StandardManager.ListCylinder;
                    break;
                case StandardType.eStandardTypeRoundBoard:
                    std_list = m_StandardManager.ListRoundBoard;
                    break;
            }
            return std_list;
        }


        /// <summary>
        /// Fills a type's display on demand. The UI is built only while its container is empty, so
        /// calling this again does nothing once it has been filled. The five tree types leave the
        /// switch and reach the check at the end, while DIY material and polygon handle everything
        /// inside their cases and return early.
        /// </summary>
        private void DisplayStandardData(StandardType typeStandard)
        {
            List<_2xStandard> model_list = null;
            TreeView customTreeView = GetTreeViewFromType(typeStandard);
            switch (typeStandard)
            {
                case StandardType.eStandardTypeLumber:
                case StandardType.eStandardTypePineBoard:
                case StandardType.eStandardTypePlywood:
                case StandardType.eStandardTypeCylinder:
                case StandardType.eStandardTypeRoundBoard:
                    model_list = GetSearchModelListFromType(typeStandard);
                    break;
                case StandardType.eStandardTypeDiyMaterial:
                    if (spanelDiyMaterialList.Children.Count == 0)
                    {
                        // The DIY panel is built only if either m_DiyMaterialList or
                        // m_DiyCustomData has at least one item with ItemVisibled set. Building it
                        // always starts from m_DiyMaterialList, which is passed by reference.
                        if (m_DiyMaterialList.Count > 0 || m_DiyCustomData.Count > 0)
                        {
                            // 表示アイテム判定
                            var listDiyMat = m_DiyMaterialList.Where(polyStd => polyStd.ItemVisibled).ToList();
                            var listDiyMatCustom = m_DiyCustomData.Where(polyStd => polyStd.ItemVisibled).ToList();
                            bool boolDiyMat = listDiyMat != null && listDiyMat.Any();
                            bool boolDiyMatCustom = listDiyMatCustom != null && listDiyMatCustom.Any();

                            if (boolDiyMat || boolDiyMatCustom)
                            {
                                Mouse.OverrideCursor = Cursors.Wait;
                                InitializeStandardDiyMaterialList(ref m_DiyMaterialList);
                                Mouse.OverrideCursor = null;
                            }
                        }
                    }
                    return;
                case StandardType.eStandardTypePolygon:
                    if (spanelPolygonList.Children.Count == 0)
                    {
                        if (m_StandardManager.ListOtherObject.Count > 0)
                        {
                            var listPolyStd = m_StandardManager.ListOtherObject.Where(polyStd => polyStd.ItemVisibled).ToList();
                            if (listPolyStd != null && listPolyStd.Any())
                            {
                                Mouse.OverrideCursor = Cursors.Wait;
                                InitializeStandardPolygonList(m_StandardManager.ListOtherObject);
                                Mouse.OverrideCursor = null;
                            }
                        }
                    }
                    return;
                default:
                    return;
            }

            // The tree is built only when it exists, is still empty, and its model list has
            // entries, so an empty list leaves the tree without items.
            if (customTreeView != null && customTreeView.Items.Count == 0 && model_list != null)
            {
                if (model_list.Count > 0)
                {
                    InitializeStandardTreeView_V3(typeStandard, m_StandardManager);
                }
            }
        }

        /// <summary>
        /// Builds an in-memory copy of a set under a new ID, and returns null when the set-count
        /// limit is reached. The name is the source name plus a resource suffix, unless
        /// standardSetName has non-whitespace text. The copy is marked loaded and edited but is
        /// neither saved nor registered here, so the caller must do both.
        /// </summary>
        private _2xStandardSetData CreateCopyStandardSet(_2xStandardSetData selectedSet, string standardSetName = "")
        {
            _2xStandardSetData copySet = new _2xStandardSetData();
            if (CheckSetsMaxCountAndUpdateNewID(ref copySet, true) == true)
            {
                return null;
            }

            copySet.StandardSetName = selectedSet.StandardSetName + caDiy3D.Properties.Resources.MainWindowStandard_PresetCopySet;
            if (!string.IsNullOrWhiteSpace(standardSetName))
            {
                copySet.StandardSetName = standardSetName;
            }
            copySet.StandardSetFilePath = _2xStandardSetManager.GetCustomDataSetFilePathFromSetID(copySet.StandardSetID);
            copySet.IsLoaded = true;
            copySet.IsEdited = true;
            // The copy's manager is the one returned by CloneCopy on the source set's manager.
            copySet.StandardSetDataManager = selectedSet.StandardSetDataManager.CloneCopy();

            return copySet;
        }

        /// <summary>
        /// True only while the edit-mode toggle is checked, and its IsChecked must not be null
        /// because .Value on a null bool? throws. On the DIY tab with items listed, a visible
        /// checked item is also required, while an empty DIY panel needs edit mode only. Tree tabs
        /// also need a selected tree item, and any other tab gives false.
        /// </summary>
        private bool m_IsButtonStdEditStdAdd_Enabled
        {
            get
            {
                bool boolEnabled = false;

                bool boolBtnEditMode = ToggleButtonStandardEditMode.IsChecked.Value;
                if (m_SelectedTabStandardType == ModelType.eModelTypeDiyMaterial)
                {
                    if (spanelDiyMaterialList.Children.Count > 0)
                    {
                        boolEnabled = boolBtnEditMode && IsDiyItemSelected(true);
                    }
                    else
                    {
                        boolEnabled = boolBtnEditMode;
                    }
                }
                else if (m_SelectedTabStandardType >= ModelType.eModelTypeLumber &&
                         m_SelectedTabStandardType <= ModelType.eModelTypeRoundBoard)
                {
                    TreeView treeView_Selected = GetSelectedTreeView();
                    TreeViewItem itemSelected = null;
                    bool isTreeViewSelected = IsTreeViewSelected(treeView_Selected, ref itemSelected);

					boolEnabled = boolBtnEditMode && isTreeViewSelected;
                }

                return boolEnabled;
            }
        }

        /// <summary>
        /// Walks the DIY expanders and stops at the first one holding a visible checked item. With
        /// isAdd set it returns true there; otherwise it returns whether that item's material is
        /// custom. Each expander's content must be a StackPanel whose first child is a WrapPanel
        /// holding only ModelListItem_DiyMat items, because the casts throw otherwise.
        /// </summary>
        private bool IsDiyItemSelected(bool isAdd = true)
        {
            foreach (object tmpExp in spanelDiyMaterialList.Children)
            {
                var mdlDiyItemSelected = ((((Expander)tmpExp).Content as StackPanel).Children[0] as WrapPanel).Children.Cast<ModelListItem_DiyMat>().Where(diyItemModel => diyItemModel.Visibility == Visibility.Visible && diyItemModel.IsChecked);
                if (mdlDiyItemSelected != null && mdlDiyItemSelected.Any())
                {
                    ModelListItem_DiyMat itemDiyMatSelected = mdlDiyItemSelected.FirstOrDefault();
                    if (itemDiyMatSelected != null)
                    {
                        // DiyMatInfoIndex is used as an index into m_DiyMaterialList, so it must
                        // be valid for that list.
                        DiyMaterialInfo itemDiyInfo = m_DiyMaterialList[itemDiyMatSelected.DiyMatInfoIndex];
                        if (isAdd)
                        {
                            return true;
                        }
                        else
                        {
                            return IsCustomDIYMaterial(itemDiyInfo);
                        }
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// True only when the tree exists, has items, and its SelectedItem is a TreeViewItem. A
        /// null or empty tree leaves itemSelected as the caller passed it, while a non-empty tree
        /// overwrites it, possibly with null.
        /// </summary>
        private bool IsTreeViewSelected(TreeView treeviewToChecke, ref TreeViewItem itemSelected)
        {
            if (treeviewToChecke != null && treeviewToChecke.Items.Count > 0)
            {
                itemSelected = treeviewToChecke.SelectedItem as TreeViewItem;
                if (itemSelected != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets each of the seven type buttons from CheckAndSetVisibility, using the currently
        /// selected set.
        /// </summary>
        private void VisibleCollapsedTypeButtons()
        {
            StackPanelButtonLumber.Visibility = CheckAndSetVisibility(StandardType.eStandardTypeLumber);
            StackPanelButtonPineBoard.Visibility = CheckAndSetVisibility(StandardType.eStandardTypePineBoard);
            StackPanelButtonPlywood.Visibility = CheckAndSetVisibility(StandardType.eStandardTypePlywood);
            StackPanelButtonCylinder.Visibility = CheckAndSetVisibility(StandardType.eStandardTypeCylinder);
            StackPanelButtonRoundBoard.Visibility = CheckAndSetVisibility(StandardType.eStandardTypeRoundBoard);
            StackPanelButtonDiyMaterial.Visibility = CheckAndSetVisibility(StandardType.eStandardTypeDiyMaterial);
            StackPanelButtonPolygon.Visibility = CheckAndSetVisibility(StandardType.eStandardTypePolygon);
        }

        /// <summary>
        /// Collapsed when no set is selected. Every type is visible in edit mode so that items can
        /// be added. Otherwise a tree type is visible if its tree already has items or the set's
        /// list for that type is non-empty, while DIY material and polygon depend on their panels
        /// holding models.
        /// </summary>
        private Visibility CheckAndSetVisibility(StandardType typeStandard)
        {
            _2xStandardSetData selectedSet = GetSelectedStandardSet();
            if (selectedSet == null)
            {
                return Visibility.Collapsed;
            }
            if (ToggleButtonStandardEditMode.IsChecked.Value)
            {
                return Visibility.Visible;
            }

            _2xStandardManager setDataManager = selectedSet.StandardSetDataManager;

            // This test relies on the five tree types being the lowest StandardType values, up to
            // eStandardTypeRoundBoard. GetStdTreeViewInfo returns the tree and fills checkModels
            // from the selected set's manager.
            if (typeStandard <= StandardType.eStandardTypeRoundBoard)
            {
                TreeView customTreeView = null;
                List<_2xStandard> checkModels = null;
                customTreeView = GetStdTreeViewInfo(typeStandard, setDataManager, ref checkModels);
                if (customTreeView == null || checkModels == null)
                {
                    return Visibility.Collapsed;
                }
                if (customTreeView.Items.Count > 0)
                {
                    return Visibility.Visible;
                }
                else
                {
                    if (checkModels.Count <= 0)
                    {
                        return Visibility.Collapsed;
                    }
                    return Visibility.Visible;
                }
            }
            else if (typeStandard == StandardType.eStandardTypeDiyMaterial)
            {
                return CheckDiyAndPartsButtonsVisibility(spanelDiyMaterialList);
            }
            else if (typeStandard == StandardType.eStandardTypePolygon)
            {
                return CheckDiyAndPartsButtonsVisibility(spanelPolygonList);
            }
            return Visibility.Collapsed;
        }

        private Visibility CheckDiyAndPartsButtonsVisibility(StackPanel mainDisplayContainer)
        {
            if (!IsExistsDIYandPartsModel(mainDisplayContainer))
            {
                return Visibility.Collapsed;
            }
            return Visibility.Visible;
        }


        /// <summary>
        /// True when the image file exists and a file exists at the same path with its extension
        /// replaced by ".dmesh", so "C:\p\chair.png" needs "C:\p\chair.dmesh". A missing image
        /// returns false without checking for the mesh.
        /// </summary>
        private bool CheckPresetPolygonImageMeshFile(string imagePath)
        {
            bool blRet = false;

            if (File.Exists(imagePath))
            {
                string imgExtention = Path.GetExtension(imagePath);
                if (File.Exists(imagePath.Replace(imgExtention, ".dmesh")))
                {
                    return true;
                }
            }

            return blRet;
        }
        #endregion
    }

}
