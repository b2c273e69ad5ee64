/*
 * Shows a dialog that reads a comma-separated Shift_JIS material file, checks it row by row, lists
 * one result per row and builds a fresh _2xStandardManager from the rows that pass. Load_CSV runs
 * on the first activation and again on Reload. It reads the file once to count lines, which only
 * sizes the zero-padded row numbers, then parses each record, using GetItemNameCsv to learn which
 * field each column holds for the row's type ID. Accepted wood-type rows become _2xStandard
 * entries and all other accepted rows become DiyMaterialInfo entries in StandardManager, which the
 * caller reads after the dialog reports true. ImportType tells the caller whether Import or
 * Additional Add accepted the dialog, and both buttons re-arm m_FirstActivated so the hidden,
 * reused window reloads the file the next time it is activated.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.VisualBasic.FileIO;
using MahApps.Metro.Controls;
using System.Data.OleDb;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;


namespace caDiy3D
{
    public partial class ImportCsvWindow : MetroWindow
    {
        /// <summary>
        /// Only Import, Reload and Additional Add write this value. After the dialog returns, the
        /// caller can read it to tell which button accepted.
        /// </summary>
        public eImportType ImportType
        {
            get { return m_ImportType; }
        }
        /// <summary>
        /// Load_CSV reads this path on every load and shows it in the path box. Set it before the
        /// window is first activated, because that activation starts loading it.
        /// </summary>
        public string LoadFilePath
        {
            get { return m_LoadFilePath; }
            set { m_LoadFilePath = value; }
        }
        /// <summary>
        /// Load_CSV replaces this with a new manager at the start of each load. It therefore holds
        /// only the rows accepted from the latest load, never a mix of earlier loads.
        /// </summary>
        public _2xStandardManager StandardManager
        { get { return m_StandardManager; } }
        /// <summary>
        /// Set from outside the window. When true, Import warns and keeps the dialog open;
        /// Additional Add does not test it.
        /// </summary>
        public bool IsStandardSetMaxCountReached { get; set; }

        /// <summary>
        /// Cancel sets this and Load_CSV checks it once per record. The DoEvents call in that loop
        /// is what lets the Cancel click run while the load occupies the UI thread.
        /// </summary>
        private bool m_Cancel;
        /// <summary>
        /// True means the next Activated event starts a load. It is cleared on first use so later
        /// activations do not reload, and both accepting buttons set it again before hiding the
        /// window.
        /// </summary>
        private bool m_FirstActivated;
        /// <summary>
        /// Holds one CsvLoadResult per parsed record and is cleared at the start of each load. It
        /// is the list view's DataContext.
        /// </summary>
        private ObservableCollection<CsvLoadResult> m_LoadList;
        private string m_LoadFilePath;
        private _2xStandardManager m_StandardManager;
        /// <summary>
        /// Starts as NewImport, and Import and Reload both set it back to NewImport, so only
        /// Additional Add reports AdditionalImport.
        /// </summary>
        private eImportType m_ImportType = eImportType.NewImport;

        /// <summary>
        /// Binds the result list and starts with an empty path and an empty manager. Nothing is
        /// read until the window is activated.
        /// </summary>
        public ImportCsvWindow()
        {
            InitializeComponent();
            m_LoadList = new ObservableCollection<CsvLoadResult>();
            listviewLoadItem.DataContext = m_LoadList;
            m_Cancel = false;
            m_FirstActivated = true;
            m_StandardManager = new _2xStandardManager();
            m_LoadFilePath = "";
        }

        /// <summary>
        /// Activated fires whenever the window gains focus. The flag limits loading to the first
        /// activation after construction or after an accepting button hid the window.
        /// </summary>
        private void Window_Activated(object sender, EventArgs e)
        {
            if (m_FirstActivated)
            {
                m_FirstActivated = false;
                Load_CSV();
            }
        }

        /// <summary>
        /// The header's Tag must be the name of a CsvLoadResult property, because SortListView
        /// passes it to SortDescription as the property to sort by. After sorting, the view scrolls
        /// back to the first item so the top of the new order is visible.
        /// </summary>
        private void GridViewColumnHeader_Click(object sender, RoutedEventArgs e)
        {
            var header = sender as GridViewColumnHeader;
            var tag = (string)header.Tag;
            SortListView(tag);
            if (listviewLoadItem.Items.Count > 0)
            {
                listviewLoadItem.ScrollIntoView(listviewLoadItem.Items[0]);
            }
        }

        /// <summary>
        /// Toggles the order on each header click. With no sort yet it starts Descending; otherwise
        /// it flips the direction of the last sort description, whichever column that was. For
        /// example, after column A is sorted Descending, a first click on column B sorts B
        /// Ascending. Lists of zero or one item are left alone.
        /// </summary>
        public void SortListView(string tag)
        {
            if (listviewLoadItem.Items.Count <= 1)
                return;

            ListSortDirection direction;
            if (listviewLoadItem.Items.SortDescriptions.Count == 0)
            {
                direction = ListSortDirection.Descending;
            }
            else
            {
                if (listviewLoadItem.Items.SortDescriptions.Last().Direction == ListSortDirection.Ascending)
                {
                    direction = ListSortDirection.Descending;
                }
                else
                {
                    direction = ListSortDirection.Ascending;
                }
            }
            // Clearing before adding keeps a single sort key, so each clicked column replaces the
            // previous order instead of refining it.
            listviewLoadItem.Items.SortDescriptions.Clear();
            listviewLoadItem.Items.SortDescriptions.Add(new SortDescription(tag, direction));
        }


        /// <summary>
        /// Re-reads m_LoadFilePath from the start and discards earlier results and manager entries.
        /// If the file no longer exists, it only shows a warning, and the current list and manager
        /// stay as they are.
        /// </summary>
        private void buttonReload_Click(object sender, RoutedEventArgs e)
        {
            if (!File.Exists(m_LoadFilePath))
            {
                string mes = caDiy3D.Properties.Resources.ImportCsvWindowNoFile;
                CustomMessageBox.Show(this, mes, caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            m_ImportType = eImportType.NewImport;
            Load_CSV();
        }

        /// <summary>
        /// Only raises the flag. A running Load_CSV stops at its next record, and the dialog stays
        /// open.
        /// </summary>
        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            m_Cancel = true;
        }

        /// <summary>
        /// Accepts the dialog with the manager from the last load. The load enables this button
        /// only when at least one row was accepted.
        /// </summary>
        private void buttonImport_Click(object sender, RoutedEventArgs e)
        {
            if (IsStandardSetMaxCountReached)
            {
                CustomMessageBox.Show(this, caDiy3D.Properties.Resources.MainWindowStandard_ErrorStdSetMax, caDiy3D.Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            m_ImportType = eImportType.NewImport;
            // Setting DialogResult to true reports acceptance to the ShowDialog caller. Re-arming
            // m_FirstActivated makes the next activation of this reused window reload the file.
            DialogResult = true;
            m_FirstActivated = true;
            Hide();
        }

        /// <summary>
        /// Maps a column index to the header text of the field that column holds for the given type
        /// ID. Load_CSV compares the returned text with the CsvDealingLanguage headers to choose
        /// how to parse a value, so those header texts must all differ. An empty result means the
        /// column is ignored, either because it lies past the end of the type's layout or because
        /// the type has no field there. The range tests rely on the numeric order of CsvTypeID
        /// values.
        /// </summary>
        private string GetItemNameCsv(CsvTypeID type_id, int column)
        {
            var csv_item_name = "";
            //共通
            if (column == 0)
            {
                // Columns 0 and 1 give the same answer for every type and are returned before the
                // type is examined.
                csv_item_name = CsvDealingLanguage.HeaderItemNoCol;
                return csv_item_name;
            }
            if (column == 1)
            {
                csv_item_name = CsvDealingLanguage.HeaderMatNameCol;
                return csv_item_name;
            }

            //木材
            if (type_id >= CsvTypeID.Lumber && type_id <= CsvTypeID.Plywood)
            {
                // Lumber, pine board and plywood use ten columns: texture, colour, thickness,
                // width, length, price, weight and remarks after the two common ones.
                if (column == 2) csv_item_name = CsvDealingLanguage.HeaderTextureNo;
                else if (column == 3) csv_item_name = CsvDealingLanguage.HeaderColor;
                else if (column == 4) csv_item_name = CsvDealingLanguage.HeaderThickness;
                else if (column == 5) csv_item_name = CsvDealingLanguage.HeaderWidth;
                else if (column == 6) csv_item_name = CsvDealingLanguage.HeaderLength;
                else if (column == 7) csv_item_name = CsvDealingLanguage.HeaderPrice;
                else if (column == 8) csv_item_name = CsvDealingLanguage.HeaderWeight;
                else if (column == 9) csv_item_name = CsvDealingLanguage.HeaderRemarks;
            }
            else if (type_id >= CsvTypeID.Cylinder && type_id <= CsvTypeID.RoundBoard)
            {
                // Cylinder and round board share a nine-column layout with the diameter at column
                // 4. Column 5 is the length for Cylinder and the thickness for RoundBoard.
                if (column == 2) csv_item_name = CsvDealingLanguage.HeaderTextureNo;
                else if (column == 3) csv_item_name = CsvDealingLanguage.HeaderColor;
                else if (column == 4) csv_item_name = CsvDealingLanguage.HeaderDiameter;
                else if (column == 5)
                {
                    if (type_id == CsvTypeID.Cylinder)
                    {
                        csv_item_name = CsvDealingLanguage.HeaderLength;
                    }
                    else
                    {
                        csv_item_name = CsvDealingLanguage.HeaderThickness;
                    }

                }
                else if (column == 6) csv_item_name = CsvDealingLanguage.HeaderPrice;
                else if (column == 7) csv_item_name = CsvDealingLanguage.HeaderWeight;
                else if (column == 8) csv_item_name = CsvDealingLanguage.HeaderRemarks;
            }
            //アクリル板
            else if (type_id >= CsvTypeID.WaveBoard1 && type_id <= CsvTypeID.WaveBoard2)
            {
                // Wave boards have no texture or thickness column. Instead they take colour,
                // transparency and reflection, then width, length, price, weight and remarks.
                if (column == 2) csv_item_name = CsvDealingLanguage.HeaderColor;
                else if (column == 3) csv_item_name = CsvDealingLanguage.HeaderTransparent;
                else if (column == 4) csv_item_name = CsvDealingLanguage.HeaderReflecton;
                else if (column == 5) csv_item_name = CsvDealingLanguage.HeaderWidth;
                else if (column == 6) csv_item_name = CsvDealingLanguage.HeaderLength;
                else if (column == 7) csv_item_name = CsvDealingLanguage.HeaderPrice;
                else if (column == 8) csv_item_name = CsvDealingLanguage.HeaderWeight;
                else if (column == 9) csv_item_name = CsvDealingLanguage.HeaderRemarks;
            }
            //鋼材・アルミ・DIYチューブ
            else if ((type_id >= CsvTypeID.SteelMaterial1 && type_id <= CsvTypeID.SteelMaterial7) || (type_id >= CsvTypeID.AlumiMaterial1 && type_id <= CsvTypeID.AlumiMaterial4) || (type_id >= CsvTypeID.TubeMaterial1 && type_id <= CsvTypeID.TubeMaterial4))
            {
                // Steel, aluminium and tube types use eight columns and have no colour or weight
                // field. Load_CSV derives their weight from the dimensions and a density.
                if (column == 2) csv_item_name = CsvDealingLanguage.HeaderThickness;
                else if (column == 3) csv_item_name = CsvDealingLanguage.HeaderWidth;
                else if (column == 4) csv_item_name = CsvDealingLanguage.HeaderLength;
                else if (column == 5)
                {
                    // For these two IDs, column 5 maps to nothing, so any value there is skipped
                    // unchecked. Both still get a Height, because Load_CSV copies the thickness
                    // value into it.
                    if (type_id == CsvTypeID.SteelMaterial2 || type_id == CsvTypeID.AlumiMaterial2)
                    {
                        csv_item_name = "";
                    }
                    else
                    {
                        csv_item_name = CsvDealingLanguage.HeaderHeight;
                    }

                }
                else if (column == 6) csv_item_name = CsvDealingLanguage.HeaderPrice;
                else if (column == 7) csv_item_name = CsvDealingLanguage.HeaderRemarks;
            }
            //ワイヤーメッシュ
            else if (type_id >= CsvTypeID.WireMesh1 && type_id <= CsvTypeID.WireMesh3)
            {
                // Wire meshes take colour, wire diameter, mesh pitch, width, length, price, weight
                // and remarks.
                if (column == 2) csv_item_name = CsvDealingLanguage.HeaderColor;
                else if (column == 3) csv_item_name = CsvDealingLanguage.HeaderWireDiameter;
                else if (column == 4) csv_item_name = CsvDealingLanguage.HeaderWireMeshPitch;
                else if (column == 5) csv_item_name = CsvDealingLanguage.HeaderWidth;
                else if (column == 6) csv_item_name = CsvDealingLanguage.HeaderLength;
                else if (column == 7) csv_item_name = CsvDealingLanguage.HeaderPrice;
                else if (column == 8) csv_item_name = CsvDealingLanguage.HeaderWeight;
                else if (column == 9) csv_item_name = CsvDealingLanguage.HeaderRemarks;
            }
            // A type ID outside every range, or a column beyond the layout, falls through with the
            // empty string.
            return csv_item_name;
        }

        /// <summary>
        /// Resets the view, then reads the file twice: once to count lines and once to parse
        /// records. Each record's fields are read left to right into a CsvLoadPropety. The first
        /// failed check breaks out with input_msg set. Reaching the remarks column, or the price or
        /// weight column of a row that ends early, sets image_errer, and that flag is what marks a
        /// row accepted. Accepted rows are converted from millimetres to metres and added to a new
        /// StandardManager, and every record adds one line to m_LoadList.
        /// </summary>
        private void Load_CSV()
        {
            // Clears the previous results and counters so the totals shown always belong to this
            // load.
            m_LoadList.Clear();
            m_Cancel = false;
            labelLoadCount_OK.Text = "0";
            labelLoadCount_NG.Text = "0";
            // Import, Reload and Additional Add stay disabled during the load, so none of them can
            // act on a half-built manager.
            buttonImport.IsEnabled = false;
            buttonReload.IsEnabled = false;
            buttonAdditionalAdd.IsEnabled = false;
            textblockMessage.Text = caDiy3D.Properties.Resources.ImportCsvWindowLoading;
            textblockErrorMessage1.Text = "";
            textblockErrorMessage2.Text = "";
            // Clears any column sort so rows appear in file order while they are added.
            listviewLoadItem.Items.SortDescriptions.Clear();

            textboxLoadFilePath.Text = m_LoadFilePath;
            // CSVファイルパス表示エリアにフォーカスをずらして表示する
            textboxLoadFilePath.Focus();
            // Putting the caret at the end scrolls a long path so that its file name stays
            // visible.
            textboxLoadFilePath.Select(textboxLoadFilePath.Text.Length, 0);

            int resultsOkCnt = 0;   //OK件数
            int resultsNgCnt = 0;   //NG件数

            // A new manager for each load means Reload drops everything accepted before.
            m_StandardManager = new _2xStandardManager();
            try
            {
                //csvファイル件数取得
                int m_file_data_cnt = 0;
                // This pass only counts physical lines to size the row numbers. ReadLine does not
                // split fields, so a quoted field that spans lines counts once per line.
                using (var checktextParser = new TextFieldParser(m_LoadFilePath, Encoding.GetEncoding("Shift_JIS")))
                {
                    while (!checktextParser.EndOfData)
                    {
                        checktextParser.ReadLine();
                        m_file_data_cnt++;
                    }
                }

                //行番号の桁数を取得
                int m_ColumnBase = m_file_data_cnt.ToString("D").Length;
                // The digit count of the line total sets the zero mask. For example, 250 lines
                // give 3 digits and the mask "000", so row 7 shows as "007". The padding keeps a
                // text sort on RowNo in numeric order.
                string m_ColumnBaseOutput = new string('0', m_ColumnBase);

                // Counts the records read so far and becomes the 1-based row number shown.
                int m_fileColmun = 0;
                using (var textParser = new TextFieldParser(m_LoadFilePath, Encoding.GetEncoding("Shift_JIS")))
                {
                    // Quoted fields are honoured, so a field can contain commas, such as a quoted
                    // price of "1,200".
                    textParser.TextFieldType = FieldType.Delimited;
                    textParser.SetDelimiters(",");

                    //csvファイル読み込み
                    while (!textParser.EndOfData)
                    {
                        // The parse runs on the UI thread. DoEvents lets the list repaint and the
                        // Cancel click run, and the flag is tested right after it. Returning here
                        // leaves the rows loaded so far in the list and skips everything after the
                        // loop.
                        System.Windows.Forms.Application.DoEvents();
                        if (m_Cancel) return;

                        // Per-record state: resultsType and resultsName fill the list columns,
                        // image_errer becomes true at an accepting point, and column_name with
                        // input_msg describe the first failure found.
                        string resultsType = "";
                        string resultsName = "";
                        bool image_errer = false;
                        string resultsCheck = "";
                        var csvPropety = new CsvLoadPropety();
                        string column_name = "";
                        string input_msg = "";

                        //カラムごとに
                        m_fileColmun++;
                        // ReadFields splits one record. Its length decides which columns are
                        // visited, so columns missing from a short row are never checked.
                        var currentRow = textParser.ReadFields();
                        for (int i = 0; i < currentRow.Length; i++)
                        {
                            var currentReadMat = currentRow[i];
                            // Column 0 holds the type ID. A value that is not an integer, an empty
                            // field included, leaves TypeID null and sets image_errer. The row is
                            // then shown as ■ and counted neither OK nor NG.
                            if (i == 0)     //カテゴリ番号
                            {
                                int type_id = 0;
                                if (!int.TryParse(currentReadMat, out type_id))
                                {
                                    resultsType = currentReadMat;
                                    image_errer = true;
                                    continue;
                                }
                                // An integer that CsvTypeID does not define also leaves TypeID
                                // null, but without image_errer. Column 1 then breaks out, and the
                                // row ends as NG with the item-number message.
                                if (Enum.IsDefined(typeof(CsvTypeID), type_id))
                                {
                                    csvPropety.TypeID = (CsvTypeID)type_id;
                                }
                                else
                                {
                                    continue;
                                }
                                if (csvPropety.TypeID == null) continue;
                                // Picks the localized label shown in the Type column. An ID with
                                // no case here keeps an empty label.
                                switch ((CsvTypeID)csvPropety.TypeID)
                                {
                                    case CsvTypeID.Lumber:
                                        resultsType = caDiy3D.Properties.Resources.ImportCsvWindowLumber;
                                        break;
                                    case CsvTypeID.PineBoard:
                                        resultsType = caDiy3D.Properties.Resources.ImportCsvWindowPboard;
                                        break;
                                    case CsvTypeID.Plywood:
                                        resultsType = caDiy3D.Properties.Resources.ImportCsvWindowPlywood;
                                        break;
                                    case CsvTypeID.Cylinder:
                                        resultsType = caDiy3D.Properties.Resources.ImportCsvWindowCylinder;
                                        break;
                                    case CsvTypeID.RoundBoard:
                                        resultsType = caDiy3D.Properties.Resources.ImportCsvWindowRboard;
                                        break;
                                    case CsvTypeID.WaveBoard1:
                                        resultsType = caDiy3D.Properties.Resources.ImportCsvWindowCsheet;
                                        break;
                                    case CsvTypeID.WaveBoard2:
                                        resultsType = caDiy3D.Properties.Resources.ImportCsvWindowTsheet;
                                        break;
                                    case CsvTypeID.SteelMaterial1:
                                        resultsType = caDiy3D.Properties.Resources.ImportCsvWindowsteelLangle;
                                        break;
                                    case CsvTypeID.SteelMaterial2:
                                        resultsType = caDiy3D.Properties.Resources.ImportCsvWindowsteelFlatBar;
                                        break;
                                    case CsvTypeID.SteelMaterial3:
                                        resultsType = caDiy3D.Properties.Resources.ImportCsvWindowsteelSquarePipe;
                                        break;
                                    case CsvTypeID.SteelMaterial5:
                                        resultsType = caDiy3D.Properties.Resources.grpdiyMatSteel_h;
                                        break;
                                    case CsvTypeID.SteelMaterial6:
                                        resultsType = caDiy3D.Properties.Resources.grpdiyMatSteel_c;
                                        break;
                                    case CsvTypeID.SteelMaterial7:
                                        resultsType = caDiy3D.Properties.Resources.grpdiyMatSteel_t;
                                        break;
                                    case CsvTypeID.AlumiMaterial1:
                                        resultsType = caDiy3D.Properties.Resources.ImportCsvWindowAluminiumLAngle;
                                        break;
                                    case CsvTypeID.AlumiMaterial2:
                                        resultsType = caDiy3D.Properties.Resources.ImportCsvWindowAluminiumFlatBar;
                                        break;
                                    case CsvTypeID.AlumiMaterial3:
                                        resultsType = caDiy3D.Properties.Resources.ImportCsvWindowAluminiumSquarePipe;
                                        break;
                                    case CsvTypeID.AlumiMaterial4:
                                        resultsType = caDiy3D.Properties.Resources.ImportCsvWindowAluminiumChannel;
                                        break;
                                    case CsvTypeID.WireMesh1:
                                        resultsType = caDiy3D.Properties.Resources.ImportCsvWindowWireMesh1;
                                        break;
                                    case CsvTypeID.WireMesh2:
                                        resultsType = caDiy3D.Properties.Resources.ImportCsvWindowWireMesh2;
                                        break;
                                    case CsvTypeID.WireMesh3:
                                        resultsType = caDiy3D.Properties.Resources.ImportCsvWindowWireMesh3;
                                        break;

                                    case CsvTypeID.TubeMaterial1:
                                        resultsType = caDiy3D.Properties.Resources.grpdiyMatTubePVCPipe;
                                        break;
                                    case CsvTypeID.TubeMaterial2:
                                        resultsType = caDiy3D.Properties.Resources.grpdiyMatTubeSinglePipe;
                                        break;
                                    case CsvTypeID.TubeMaterial3:
                                        resultsType = caDiy3D.Properties.Resources.grpdiyMatTubeResincoatedpipe;
                                        break;
                                    case CsvTypeID.TubeMaterial4:
                                        resultsType = caDiy3D.Properties.Resources.grpdiyMatTubePlatedPipe;
                                        break;
                                }
                            }
                            else if (i == 1)        //部材名
                            {
                                // The name is stored as read, while the displayed copy has line
                                // breaks replaced by spaces so a quoted multi-line name fits on
                                // one list line.
                                csvPropety.Name = currentReadMat;
                                resultsName = currentReadMat.Replace("\n", " ");
                                // Breaking out here when TypeID is null means later columns never
                                // cast a null TypeID.
                                if (csvPropety.TypeID == null) break;
                                // A blank or whitespace-only name rejects the row, and the message
                                // names the material-name column.
                                if (csvPropety.Name.Trim() == "")
                                {
                                    column_name = CsvDealingLanguage.HeaderMatNameCol;
                                    input_msg = caDiy3D.Properties.Resources.ImportCsvWindowInputEmptyMsg;
                                    break;
                                }
                            }
                            else if (i >= 2)
                            {
                                //変換用
                                float work_f = -1;
                                // The -1 starting values are always overwritten before use. Every
                                // numeric column is parsed and rounded first, then checked against
                                // its own range.
                                int work_i = -1;
                                // TypeID cannot be null here because column 1 breaks out
                                // otherwise. The returned header text, not the index, picks the
                                // branch below.
                                column_name = GetItemNameCsv((CsvTypeID)csvPropety.TypeID, i);

                                if (column_name == CsvDealingLanguage.HeaderColor)
                                {
                                    // An empty colour defaults to RGB 255, 255, 204.
                                    if (currentReadMat == "")
                                    {
                                        csvPropety.ColorRed = 255;
                                        csvPropety.ColorGreen = 255;
                                        csvPropety.ColorBlue = 204;
                                    }
                                    else
                                    {
                                        // Otherwise the value must be # followed by six hex
                                        // digits, so #FF8000 gives 255, 128, 0. The length test
                                        // runs first so Substring never reads past the end, and
                                        // non-hex digits make byte.Parse throw, which the catch
                                        // turns into the same colour-code error.
                                        if (currentReadMat[0] != '#' || currentReadMat.Length != 7)
                                        {
                                            input_msg = caDiy3D.Properties.Resources.ImportCsvWindowcolorcoderange;
                                            break;
                                        }
                                        else
                                        {
                                            try
                                            {
                                                csvPropety.ColorRed = byte.Parse(currentReadMat.Substring(1, 2), System.Globalization.NumberStyles.HexNumber);
                                                csvPropety.ColorGreen = byte.Parse(currentReadMat.Substring(3, 2), System.Globalization.NumberStyles.HexNumber);
                                                csvPropety.ColorBlue = byte.Parse(currentReadMat.Substring(5, 2), System.Globalization.NumberStyles.HexNumber);
                                            }
                                            catch
                                            {
                                                input_msg = caDiy3D.Properties.Resources.ImportCsvWindowcolorcoderange;
                                                break;
                                            }
                                        }
                                    }
                                }
                                else if (column_name == CsvDealingLanguage.HeaderRemarks)
                                {
                                    //備考
                                    csvPropety.Remarks = currentReadMat;
                                    // Reaching remarks is the normal accept path, because every
                                    // earlier column has passed. The flag is set and the loop
                                    // stops, so no column after remarks is read.
                                    image_errer = true;
                                    break;
                                }
                                else if (column_name == "")
                                {
                                    //対象外列
                                }
                                else
                                {
                                    // Invariant culture makes the dot the decimal separator
                                    // whatever the system locale, and AllowThousands accepts
                                    // commas inside quoted values. A non-number rejects the row
                                    // with the input-number message.
                                    if (!float.TryParse(currentReadMat, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out work_f))
                                    {
                                        input_msg = caDiy3D.Properties.Resources.ImportCsvWindowinputNumber;
                                        break;
                                    }
                                    else
                                    {
                                        // Rounds to two decimals before any range check, so 1.234
                                        // becomes 1.23.
                                        work_f = (float)Math.Round(work_f, 2);
                                    }
                                    //テクスチャ
                                    if (column_name == CsvDealingLanguage.HeaderTextureNo)
                                    {
                                        // Texture is truncated, not rounded, before the 0–5 check:
                                        // 2.9 becomes 2 and 5.5 becomes 5, both accepted, while 6
                                        // is rejected.
                                        work_i = (int)work_f;
                                        if (work_i < 0 || work_i > 5)
                                        {
                                            input_msg = caDiy3D.Properties.Resources.ImportCsvWindowtexturerange;
                                            break;
                                        }
                                        else
                                        {
                                            csvPropety.TextureID = work_i;
                                        }
                                    }
                                    else if (column_name == CsvDealingLanguage.HeaderTransparent)
                                    {
                                        // Transparency is a 0–100 percentage stored as opacity, so
                                        // 30 gives (100 − 30) × 0.01 = 0.7.
                                        if (work_f < 0 || work_f > 100)
                                        {
                                            input_msg = caDiy3D.Properties.Resources.ImportCsvWindowRefletionTransparent;
                                            break;
                                        }
                                        else
                                        {
                                            csvPropety.ColorOpacity = (100.0f - work_f) * 0.01f;
                                        }
                                    }
                                    else if (column_name == CsvDealingLanguage.HeaderReflecton)
                                    {
                                        // Reflection has the same 0–100 range, scaled to 0–1, so
                                        // 40 gives 0.4.
                                        if (work_f < 0 || work_f > 100)
                                        {
                                            input_msg = caDiy3D.Properties.Resources.ImportCsvWindowRefletionTransparent;
                                            break;
                                        }
                                        else
                                        {
                                            csvPropety.Speculer = work_f * 0.01f;
                                        }
                                    }
                                    else if (column_name == CsvDealingLanguage.HeaderPrice)
                                    {
                                        // Price is rounded to a whole number with Math.Round's
                                        // default to-even rule, so 2.5 becomes 2 and 3.5 becomes
                                        // 4. Only negative results are rejected, so -0.4 rounds to
                                        // 0 and passes.
                                        work_i = (int)Math.Round(work_f);
                                        if (work_i < 0)
                                        {
                                            input_msg = caDiy3D.Properties.Resources.ImportCsvWindowDecimalNumberRange;
                                            break;
                                        }
                                        else
                                        {
                                            // These tests depend on the enum's numeric order. The
                                            // first stores the price for IDs from Lumber to
                                            // RoundBoard, and the second for every ID at or above
                                            // WaveBoard1.
                                            if (csvPropety.TypeID >= CsvTypeID.Lumber && csvPropety.TypeID <= CsvTypeID.RoundBoard)
                                            {
                                                csvPropety.Price = work_i;
                                            }
                                            if (csvPropety.TypeID >= CsvTypeID.WaveBoard1)
                                            {
                                                csvPropety.Price = work_i;
                                            }
                                            //CSVデータロード時の処理のみ判定処理。新規作成、編集時にはアイテムが無い場合はそのまま0としている。
                                            if (csvPropety.TypeID >= CsvTypeID.SteelMaterial1 && csvPropety.TypeID <= CsvTypeID.SteelMaterial7)
                                            {
                                                // Steel rows put remarks at column 7. A steel row
                                                // with fewer than eight fields ends at price, so it
                                                // is accepted here; otherwise it would run out of
                                                // fields before remarks and be rejected as having
                                                // too few items.
                                                if (currentRow.Length < 8)
                                                {
                                                    image_errer = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                    else if (column_name == CsvDealingLanguage.HeaderWeight)
                                    {
                                        // Weight is rounded the same way as price and must not be
                                        // negative.
                                        work_i = (int)Math.Round(work_f);
                                        if (work_i < 0)
                                        {
                                            input_msg = caDiy3D.Properties.Resources.ImportCsvWindowDecimalNumberRange;
                                            break;
                                        }
                                        else
                                        {
                                            csvPropety.Weight = work_i;
                                            //CSVデータロード時の処理のみ判定処理。新規作成、編集時にはアイテムが無い場合はそのまま0としている。
                                            if (csvPropety.TypeID <= CsvTypeID.WaveBoard2 || csvPropety.TypeID >= CsvTypeID.WireMesh1 && csvPropety.TypeID <= CsvTypeID.WireMesh3)
                                            {
                                                // A row that stops at weight is accepted here.
                                                // Cylinder and RoundBoard need nine fields to reach
                                                // remarks and the other types tested here need ten,
                                                // so rows of eight or nine fields respectively end
                                                // at weight and still pass. The outer test, which
                                                // relies on enum order, covers every ID up to
                                                // WaveBoard2 plus the wire mesh range.
                                                if (csvPropety.TypeID == CsvTypeID.Cylinder || csvPropety.TypeID == CsvTypeID.RoundBoard)
                                                {
                                                    if (currentRow.Length < 9)
                                                    {
                                                        image_errer = true;
                                                        break;
                                                    }
                                                }
                                                else
                                                {
                                                    if (currentRow.Length < 10)
                                                    {
                                                        image_errer = true;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    //厚さ
                                    else if (column_name == CsvDealingLanguage.HeaderThickness)
                                    {
                                        // Every size value must lie in (0, 10000], so zero and
                                        // negative values are rejected.
                                        if (work_f <= 0 || work_f > 10000)
                                        {
                                            input_msg = caDiy3D.Properties.Resources.ImportCsvWindowSizeRange;
                                            break;
                                        }
                                        else
                                        {
                                            // Where the thickness goes depends on the type.
                                            // RoundBoard keeps it in Length, steel and tube IDs
                                            // keep it in Thickness, and the IDs in the inner test
                                            // also copy it to Height. Every other type keeps it in
                                            // Height.
                                            if (csvPropety.TypeID == CsvTypeID.RoundBoard)
                                            {
                                                csvPropety.Length = work_f;
                                            }
                                            else if (csvPropety.TypeID >= CsvTypeID.SteelMaterial1 && csvPropety.TypeID <= CsvTypeID.SteelMaterial7 ||
                                               csvPropety.TypeID >= CsvTypeID.TubeMaterial1 && csvPropety.TypeID <= CsvTypeID.TubeMaterial4)
                                            {
                                                csvPropety.Thickness = work_f;
                                                if (csvPropety.TypeID == CsvTypeID.SteelMaterial2 || csvPropety.TypeID == CsvTypeID.AlumiMaterial2)
                                                {
                                                    csvPropety.Height = work_f;
                                                }
                                            }
                                            else
                                            {
                                                csvPropety.Height = work_f;
                                            }
                                        }
                                    }
                                    else if (column_name == CsvDealingLanguage.HeaderWidth)
                                    {
                                        if (work_f <= 0 || work_f > 10000)
                                        {
                                            input_msg = caDiy3D.Properties.Resources.ImportCsvWindowSizeRange;
                                            break;
                                        }
                                        else
                                        {
                                            // Widths stay in millimetres here. Conversion to
                                            // metres happens only once the row is accepted.
                                            csvPropety.Width = work_f;
                                        }
                                    }
                                    else if (column_name == CsvDealingLanguage.HeaderLength)
                                    {
                                        if (work_f <= 0 || work_f > 10000)
                                        {
                                            input_msg = caDiy3D.Properties.Resources.ImportCsvWindowSizeRange;
                                            break;
                                        }
                                        else
                                        {
                                            csvPropety.Length = work_f;
                                        }
                                    }
                                    else if (column_name == CsvDealingLanguage.HeaderDiameter)
                                    {
                                        if (work_f <= 0 || work_f > 10000)
                                        {
                                            input_msg = caDiy3D.Properties.Resources.ImportCsvWindowSizeRange;
                                            break;
                                        }
                                        else
                                        {
                                            // The diameter fills both Height and Width, so a
                                            // diameter of 30 gives a 30 × 30 cross-section before
                                            // conversion.
                                            csvPropety.Height = work_f;
                                            csvPropety.Width = work_f;
                                        }
                                    }
                                    else if (column_name == CsvDealingLanguage.HeaderHeight)
                                    {
                                        // For tube IDs the column must still be numeric, but its
                                        // value is thrown away and Height copies Width, which
                                        // column 3 set earlier. Other types check and store the
                                        // value.
                                        if (csvPropety.TypeID >= CsvTypeID.TubeMaterial1 && csvPropety.TypeID <= CsvTypeID.TubeMaterial4)
                                        {
                                            csvPropety.Height = csvPropety.Width;
                                        }
                                        else
                                        {
                                            if (work_f <= 0 || work_f > 10000)
                                            {
                                                input_msg = caDiy3D.Properties.Resources.ImportCsvWindowSizeRange;
                                                break;
                                            }
                                            else
                                            {
                                                csvPropety.Height = work_f;
                                            }
                                        }
                                    }
                                    else if (column_name == CsvDealingLanguage.HeaderWireDiameter)
                                    {
                                        if (work_f <= 0 || work_f > 10000)
                                        {
                                            input_msg = caDiy3D.Properties.Resources.ImportCsvWindowSizeRange;
                                            break;
                                        }
                                        else
                                        {
                                            // The wire diameter is kept in Thickness, which the
                                            // wire mesh branch later converts to metres.
                                            csvPropety.Thickness = work_f;
                                        }
                                    }
                                    else if (column_name == CsvDealingLanguage.HeaderWireMeshPitch)
                                    {
                                        if (work_f <= 0 || work_f > 10000)
                                        {
                                            input_msg = caDiy3D.Properties.Resources.ImportCsvWindowSizeRange;
                                            break;
                                        }
                                        else
                                        {
                                            csvPropety.Pitch = work_f;
                                        }
                                    }
                                }
                            }
                        }

                        // Each record ends as one of three outcomes: ○ accepted and added to the
                        // manager, × rejected with a reason, or ■ when column 0 was not an
                        // integer.
                        string results = "";
                        if (csvPropety.TypeID != null)
                        {
                            // image_errer is the acceptance flag. With a non-null TypeID it can
                            // only have come from the remarks column or the short-row checks at
                            // price or weight.
                            if (image_errer == true)
                            {
                                results = "○";
                                labelLoadCount_OK.Text = (++resultsOkCnt).ToString();

                                // Wood-type rows become _2xStandard entries. Sizes are converted
                                // from millimetres to metres, so a width of 910 becomes 0.91.
                                if (csvPropety.TypeID >= CsvTypeID.Lumber && csvPropety.TypeID <= CsvTypeID.RoundBoard)   //木材
                                {
                                    var diy = new _2xStandard();
                                    diy.Text = csvPropety.Name;
                                    diy.TextureNo = csvPropety.TextureID;
                                    // Colour bytes are scaled to 0–1, so 204 gives 0.8. Wood is
                                    // always fully opaque.
                                    diy.Diffuse = new Color4((float)csvPropety.ColorRed / 255, (float)csvPropety.ColorGreen / 255, (float)csvPropety.ColorBlue / 255, (float)1.0);
                                    diy.Size = new Vector3((float)csvPropety.Width * 0.001f, (float)csvPropety.Height * 0.001f, (float)csvPropety.Length * 0.001f);
                                    diy.UnitPrice = csvPropety.Price;
                                    diy.Remarks = csvPropety.Remarks;
                                    if (csvPropety.TypeID <= CsvTypeID.Plywood)
                                    {
                                        // Specific gravity is weight over volume times 1000.
                                        // Boards use a box, so a weight of 3 over 100 × 10 × 1000
                                        // = 1,000,000 gives 0.003. Cylinders and round boards use
                                        // π(W/2)²L, and for a round board Length holds its
                                        // thickness.
                                        diy.SpecificGravity = (float)csvPropety.Weight / (csvPropety.Width * csvPropety.Height * csvPropety.Length) * 1000.0f;
                                    }
                                    else
                                    {
                                        diy.SpecificGravity = (float)csvPropety.Weight / (float)((Math.Pow(csvPropety.Width / 2, 2) * Math.PI * csvPropety.Length)) * 1000.0f;
                                    }

                                    // Each wood ID sets its model and standard types and goes into
                                    // its own list in StandardManager.
                                    switch ((CsvTypeID)csvPropety.TypeID)
                                    {
                                        case CsvTypeID.Lumber:
                                            diy.Type = ModelType.eModelTypeLumber;
                                            diy.StandardType = StandardType.eStandardTypeLumber;
                                            this.StandardManager.ListLumber.Add(diy);
                                            break;
                                        case CsvTypeID.PineBoard:
                                            diy.Type = ModelType.eModelTypePineBoard;
                                            diy.StandardType = StandardType.eStandardTypePineBoard;
                                            this.StandardManager.ListPineBoard.Add(diy);
                                            break;
                                        case CsvTypeID.Plywood:
                                            diy.Type = ModelType.eModelTypePlyWood;
                                            diy.StandardType = StandardType.eStandardTypePlywood;
                                            this.StandardManager.ListPlywood.Add(diy);
                                            break;
                                        case CsvTypeID.Cylinder:
                                            diy.Type = ModelType.eModelTypeCylinder;
                                            diy.StandardType = StandardType.eStandardTypeCylinder;
                                            this.StandardManager.ListCylinder.Add(diy);
                                            break;
                                        case CsvTypeID.RoundBoard:
                                            diy.Type = ModelType.eModelTypeRoundBoard;
                                            diy.StandardType = StandardType.eStandardTypeRoundBoard;
                                            this.StandardManager.ListRoundBoard.Add(diy);
                                            break;
                                    }
                                }
                                else
                                {
                                    // Every other accepted type becomes a DiyMaterialInfo added to
                                    // ListDiyMaterial.
                                    var material = new DiyMaterialInfo();

                                    material.Name = csvPropety.Name;
                                    material.Price = csvPropety.Price;
                                    material.Remarks = csvPropety.Remarks;

                                    if (csvPropety.TypeID >= CsvTypeID.WaveBoard1 && csvPropety.TypeID <= CsvTypeID.WaveBoard2)     //アクリル板
                                    {
                                        // Wave boards take a fixed height of 0.009 m, and their
                                        // alpha comes from the transparency column.
                                        material.Size = new Vector3((float)csvPropety.Width * 0.001f, (float)0.009, (float)csvPropety.Length * 0.001f);
                                        material.Color = new Color4((float)csvPropety.ColorRed / 255, (float)csvPropety.ColorGreen / 255, (float)csvPropety.ColorBlue / 255, (float)csvPropety.ColorOpacity);
                                        material.Speculer = csvPropety.Speculer;
                                        material.Weight = csvPropety.Weight;
                                        material.Edit = new Vector3(1.0f, 0.0f, 1.0f);
                                        material.Remarks = csvPropety.Remarks;
                                        material.Group = caDiy3D.Properties.Resources.grpdiyMatWaveBoard;
                                        // Each wave board ID has a fixed thickness, 0.7 mm or 0.19
                                        // mm, stored in metres.
                                        if (csvPropety.TypeID == CsvTypeID.WaveBoard1)
                                        {
                                            material.Type = DiyMaterialType.diyMatTypeWaveBoard1;
                                            material.ImageName = "diyMatWaveBoard6";
                                            material.Thickness = (float)0.7 * 0.001f;
                                        }
                                        else if (csvPropety.TypeID == CsvTypeID.WaveBoard2)
                                        {
                                            material.Type = DiyMaterialType.diyMatTypeWaveBoard2;
                                            material.ImageName = "diyMatWaveBoard7";
                                            material.Thickness = (float)0.19 * 0.001f;
                                        }
                                    }
                                    else if (csvPropety.TypeID >= CsvTypeID.WireMesh1 && csvPropety.TypeID <= CsvTypeID.WireMesh3)     //金網
                                    {
                                        // The wire diameter becomes Thickness in metres, and the
                                        // size height is twice that: a 2 mm wire gives 0.002 and
                                        // 0.004. Pitch is converted the same way.
                                        material.Thickness = csvPropety.Thickness * 0.001f;
                                        material.Size = new Vector3((float)csvPropety.Width * 0.001f, (float)material.Thickness * 2, (float)csvPropety.Length * 0.001f);
                                        material.Color = new Color4((float)csvPropety.ColorRed / 255, (float)csvPropety.ColorGreen / 255, (float)csvPropety.ColorBlue / 255, (float)csvPropety.ColorOpacity);
                                        material.Pitch = csvPropety.Pitch * 0.001f;
                                        material.Weight = csvPropety.Weight;
                                        material.Edit = new Vector3(1.0f, 0.0f, 1.0f);
                                        material.Remarks = csvPropety.Remarks;
                                        material.Group = caDiy3D.Properties.Resources.grpDiyMatMetalNet;
                                        if (csvPropety.TypeID == CsvTypeID.WireMesh1)
                                        {
                                            material.Type = DiyMaterialType.diyMatTypeWireMesh1;
                                            material.ImageName = "diyMatWireMesh5";
                                        }
                                        else if (csvPropety.TypeID == CsvTypeID.WireMesh2)
                                        {
                                            material.Type = DiyMaterialType.diyMatTypeWireMesh2;
                                            material.ImageName = "diyMatWireMesh6";
                                        }
                                        else if (csvPropety.TypeID == CsvTypeID.WireMesh3)
                                        {
                                            material.Type = DiyMaterialType.diyMatTypeWireMesh3;
                                            material.ImageName = "diyMatWireMesh7";
                                        }
                                    }
                                    else
                                    {
                                        // Steel, aluminium and tube rows take their size in metres
                                        // from width, height and length. Edit is (0, 0, 1) here,
                                        // unlike the (1, 0, 1) used for boards and meshes.
                                        material.Size = new Vector3((float)csvPropety.Width * 0.001f, (float)csvPropety.Height * 0.001f, (float)csvPropety.Length * 0.001f);
                                        material.Edit = new Vector3(0.0f, 0.0f, 1.0f);
                                        material.Thickness = csvPropety.Thickness * 0.001f;
                                        float val_density = 0;
                                        // Colour, specular and density are first set by material
                                        // family. The switch below then sets the type and group
                                        // and sets the density again for each ID. Tubes take their
                                        // colour, specular and density from _2xUtility instead.
                                        if (csvPropety.TypeID == CsvTypeID.SteelMaterial5)       //鋼材
                                        {
                                            // SteelMaterial5 is tested first, so it gets this dark
                                            // red; the broader steel test below never sees that
                                            // ID.
                                            material.Color = new Color4((float)0.54, (float)0, (float)0, (float)1.0);
                                            material.Speculer = 0.0f;
                                            val_density = (float)7.8;
                                        }
                                        else if ((csvPropety.TypeID >= CsvTypeID.SteelMaterial1 && csvPropety.TypeID <= CsvTypeID.SteelMaterial3) || (csvPropety.TypeID >= CsvTypeID.SteelMaterial5 && csvPropety.TypeID <= CsvTypeID.SteelMaterial7))       //鋼材
                                        {
                                            material.Color = new Color4((float)0.1, (float)0.1, (float)0.2, (float)1.0);
                                            material.Speculer = (float)0.0;
                                            val_density = (float)7.8;
                                        }
                                        else if (csvPropety.TypeID >= CsvTypeID.AlumiMaterial1 && csvPropety.TypeID <= CsvTypeID.AlumiMaterial4)       //アルミ
                                        {
                                            material.Color = new Color4((float)0.8, (float)0.8, (float)0.8, (float)1.0);
                                            material.Speculer = (float)0.6;
                                            val_density = (float)2.7;
                                        }
                                        if (csvPropety.TypeID != null)
                                        {
                                            // In each tube case Type is assigned before the
                                            // _2xUtility calls, so the density lookup receives
                                            // that tube's own type.
                                            switch ((CsvTypeID)csvPropety.TypeID)
                                            {
                                                case CsvTypeID.SteelMaterial1:
                                                    material.Type = DiyMaterialType.diyMatTypeSteelMaterial1;
                                                    material.Group = caDiy3D.Properties.Resources.grpdiyMatSteelAngle;
                                                    val_density = (float)7.8;
                                                    break;
                                                case CsvTypeID.SteelMaterial2:
                                                    material.Type = DiyMaterialType.diyMatTypeSteelMaterial2;
                                                    material.Group = caDiy3D.Properties.Resources.grpdiyMatSteelFlatbar;
                                                    val_density = (float)7.8;
                                                    break;
                                                case CsvTypeID.SteelMaterial3:
                                                    material.Type = DiyMaterialType.diyMatTypeSteelMaterial3;
                                                    material.Group = caDiy3D.Properties.Resources.grpdiyMatSteelPipe;
                                                    val_density = (float)7.8;
                                                    break;
                                                case CsvTypeID.SteelMaterial5:
                                                    material.Type = DiyMaterialType.diyMatTypeSteelMaterial5;
                                                    material.Group = caDiy3D.Properties.Resources.grpdiyMatSteel_h;
                                                    val_density = (float)7.8;
                                                    break;
                                                case CsvTypeID.SteelMaterial6:
                                                    material.Type = DiyMaterialType.diyMatTypeSteelMaterial6;
                                                    material.Group = caDiy3D.Properties.Resources.grpdiyMatSteel_c;
                                                    val_density = (float)7.8;
                                                    break;
                                                case CsvTypeID.SteelMaterial7:
                                                    material.Type = DiyMaterialType.diyMatTypeSteelMaterial7;
                                                    material.Group = caDiy3D.Properties.Resources.grpdiyMatSteel_t;
                                                    val_density = (float)7.8;
                                                    break;
                                                case CsvTypeID.AlumiMaterial1:
                                                    material.Type = DiyMaterialType.diyMatTypeAlumiMaterial1;
                                                    material.Group = caDiy3D.Properties.Resources.grpdiyMatAlumiAngle;
                                                    val_density = (float)2.7;
                                                    break;
                                                case CsvTypeID.AlumiMaterial2:
                                                    material.Type = DiyMaterialType.diyMatTypeAlumiMaterial2;
                                                    material.Group = caDiy3D.Properties.Resources.grpdiyMatAlumiFlatbar;
                                                    val_density = (float)2.7;
                                                    break;
                                                case CsvTypeID.AlumiMaterial3:
                                                    material.Type = DiyMaterialType.diyMatTypeAlumiMaterial3;
                                                    material.Group = caDiy3D.Properties.Resources.grpdiyMatAlumiPipe;
                                                    val_density = (float)2.7;
                                                    break;
                                                case CsvTypeID.AlumiMaterial4:
                                                    material.Type = DiyMaterialType.diyMatTypeAlumiMaterial4;
                                                    material.Group = caDiy3D.Properties.Resources.grpdiyMatAlumiChannel;
                                                    val_density = (float)2.7;
                                                    break;
                                                case CsvTypeID.TubeMaterial1:
                                                    material.Type = DiyMaterialType.diyTubeMaterial1;
                                                    material.Group = caDiy3D.Properties.Resources.grpdiyMatTube;
                                                    material.Color = _2xUtility.GetDiyTubeMaterialColor(material);
                                                    material.Speculer = _2xUtility.GetDiyTubeMaterialSpecular(material);
                                                    val_density = _2xUtility.GetDiyTubeMaterialDensity(material.Type);
                                                    break;
                                                case CsvTypeID.TubeMaterial2:
                                                    material.Type = DiyMaterialType.diyTubeMaterial2;
                                                    material.Group = caDiy3D.Properties.Resources.grpdiyMatTube;
                                                    material.Color = _2xUtility.GetDiyTubeMaterialColor(material);
                                                    material.Speculer = _2xUtility.GetDiyTubeMaterialSpecular(material);
                                                    val_density = _2xUtility.GetDiyTubeMaterialDensity(material.Type);
                                                    break;
                                                case CsvTypeID.TubeMaterial3:
                                                    material.Type = DiyMaterialType.diyTubeMaterial3;
                                                    material.Group = caDiy3D.Properties.Resources.grpdiyMatTube;
                                                    material.Color = _2xUtility.GetDiyTubeMaterialColor(material);
                                                    material.Speculer = _2xUtility.GetDiyTubeMaterialSpecular(material);
                                                    val_density = _2xUtility.GetDiyTubeMaterialDensity(material.Type);
                                                    break;
                                                case CsvTypeID.TubeMaterial4:
                                                    material.Type = DiyMaterialType.diyTubeMaterial4;
                                                    material.Group = caDiy3D.Properties.Resources.grpdiyMatTube;
                                                    material.Color = _2xUtility.GetDiyTubeMaterialColor(material);
                                                    material.Speculer = _2xUtility.GetDiyTubeMaterialSpecular(material);
                                                    val_density = _2xUtility.GetDiyTubeMaterialDensity(material.Type);
                                                    break;
                                            }
                                        }
                                        if (csvPropety.TypeID != null)
                                        {
                                            // Weight is density × cross-section area × length ×
                                            // 0.001, with dimensions in millimetres. A steel angle
                                            // of 40 × 40 × 3 and length 1000 gives 7.8 × (120 +
                                            // 120 − 9) × 1000 × 0.001 = 1801.8. Flat bars use W ×
                                            // t, square pipes 2Ht + 2Wt − 4t², and the channel, H,
                                            // C and T cases 2Ht + Wt − 2t².
                                            switch ((CsvTypeID)csvPropety.TypeID)
                                            {
                                                case CsvTypeID.SteelMaterial1:
                                                case CsvTypeID.AlumiMaterial1:
                                                    material.Weight = val_density * (csvPropety.Height * csvPropety.Thickness + csvPropety.Width * csvPropety.Thickness - csvPropety.Thickness * csvPropety.Thickness) * csvPropety.Length * 0.001f;
                                                    material.ImageName = "diyMatSteelAngle5";
                                                    break;
                                                case CsvTypeID.SteelMaterial2:
                                                case CsvTypeID.AlumiMaterial2:
                                                    material.Weight = val_density * (csvPropety.Width * csvPropety.Thickness) * csvPropety.Length * 0.001f;
                                                    material.ImageName = "diyMatSteelFlatbar5";
                                                    break;
                                                case CsvTypeID.SteelMaterial3:
                                                case CsvTypeID.AlumiMaterial3:
                                                    material.Weight = val_density * (csvPropety.Height * csvPropety.Thickness * 2 + csvPropety.Width * csvPropety.Thickness * 2 - csvPropety.Thickness * csvPropety.Thickness * 4) * csvPropety.Length * 0.001f;
                                                    material.ImageName = "diyMatSteelPipe5";
                                                    break;
                                                case CsvTypeID.AlumiMaterial4:
                                                    material.Weight = val_density * (csvPropety.Height * csvPropety.Thickness * 2 + csvPropety.Width * csvPropety.Thickness * 1 - csvPropety.Thickness * csvPropety.Thickness * 2) * csvPropety.Length * 0.001f;
                                                    material.ImageName = "diyMatAlumiChannel5";
                                                    break;
                                                case CsvTypeID.SteelMaterial5:
                                                    material.Weight = val_density * (csvPropety.Height * csvPropety.Thickness * 2 + csvPropety.Width * csvPropety.Thickness * 1 - csvPropety.Thickness * csvPropety.Thickness * 2) * csvPropety.Length * 0.001f;
                                                    material.ImageName = "diyMathSteel5";
                                                    break;
                                                case CsvTypeID.SteelMaterial6:
                                                    material.Weight = val_density * (csvPropety.Height * csvPropety.Thickness * 2 + csvPropety.Width * csvPropety.Thickness * 1 - csvPropety.Thickness * csvPropety.Thickness * 2) * csvPropety.Length * 0.001f;
                                                    material.ImageName = "diyMatChannel_c4";
                                                    break;
                                                case CsvTypeID.SteelMaterial7:
                                                    material.Weight = val_density * (csvPropety.Height * csvPropety.Thickness * 2 + csvPropety.Width * csvPropety.Thickness * 1 - csvPropety.Thickness * csvPropety.Thickness * 2) * csvPropety.Length * 0.001f;
                                                    material.ImageName = "diyMattSteel5";
                                                    break;
                                                case CsvTypeID.TubeMaterial1:
                                                case CsvTypeID.TubeMaterial2:
                                                case CsvTypeID.TubeMaterial3:
                                                case CsvTypeID.TubeMaterial4:
                                                    // Tube weight and image come from helpers that
                                                    // receive the converted metre values in material,
                                                    // not the millimetre values in csvPropety.
                                                    material.Weight = _2xUtility.GetWeightDiyTubeMaterial(val_density, material.Thickness, material.Size);
                                                    material.ImageName = MainWindow.GetCustomDiyImage(material);
                                                    break;
                                            }
                                        }
                                    }
                                    this.StandardManager.ListDiyMaterial.Add(material);
                                }
                            }
                            else
                            {
                                // A rejected row with no recorded failure simply ran out of fields
                                // before reaching an accepting column, and is reported as having
                                // too few items. Otherwise the message is the failing column's
                                // header, a full-width colon and the reason.
                                results = "×";
                                labelLoadCount_NG.Text = (++resultsNgCnt).ToString();
                                if (input_msg == "") resultsCheck = caDiy3D.Properties.Resources.ImportCsvWindowinsufficientItems;
                                else resultsCheck = column_name + "：" + input_msg;
                            }
                        }
                        else if (image_errer == true)
                        {
                            // ■ rows are listed but are counted in neither total and add nothing
                            // to the manager.
                            results = "■";
                        }
                        else
                        {
                            // A null TypeID without image_errer means column 0 held an integer
                            // that CsvTypeID does not define.
                            results = "×";
                            labelLoadCount_NG.Text = (++resultsNgCnt).ToString();
                            resultsCheck = caDiy3D.Properties.Resources.ImportCsvWindowcolHeadItemNo + "：" + caDiy3D.Properties.Resources.ImportCsvWindowItemNoRange;
                        }

                        //該当行へ確認結果を表示
                        string str_rowNo = string.Format("{0:" + m_ColumnBaseOutput + "}", m_fileColmun);
                        // Formats the row number with the earlier zero mask, adds the result line
                        // and scrolls to it so progress shows while the load runs.
                        m_LoadList.Add(new CsvLoadResult { RowNo = str_rowNo, Type = resultsType, Name = resultsName, Result = results, Content = resultsCheck });
                        listviewLoadItem.ScrollIntoView(listviewLoadItem.Items[listviewLoadItem.Items.Count - 1]);
                    }
                }

                // Import and Additional Add are enabled only when at least one row was accepted.
                // Rejected rows add a second warning but do not block import.
                textblockMessage.Text = caDiy3D.Properties.Resources.ImportCsvWindowloadComplete;
                if (resultsOkCnt > 0)
                {
                    //取り込み可能なデータが1件以上あれば取り込みボタンを有効化
                    buttonImport.IsEnabled = true;
                    //追加ボタンを有効化
                    buttonAdditionalAdd.IsEnabled = true;
                }
                else
                {
                    //読み込み結果（OK件数）が0件
                    textblockErrorMessage1.Text = caDiy3D.Properties.Resources.ImportCsvWindowImportDataZero;
                }

                //読み込み結果（NG）個数取得
                if (resultsNgCnt > 0) textblockErrorMessage2.Text = caDiy3D.Properties.Resources.ImportCsvWindowReadingError;

            }
            catch
            {
                // Any exception, such as an unreadable file, clears the status and shows a file
                // error. Rows already listed and manager entries already added stay in place.
                textblockMessage.Text = "";
                textblockErrorMessage1.Text = caDiy3D.Properties.Resources.ImportCsvWindowFileError;
            }

            // Reached after a finished or failed load; the Cancel path returns before this line.
            buttonReload.IsEnabled = true;
        }

        /// <summary>
        /// Accepts the dialog the same way Import does, but marks the import as additional and
        /// skips the IsStandardSetMaxCountReached check.
        /// </summary>
        private void buttonAdditionalAdd_Click(object sender, RoutedEventArgs e)
        {
            m_ImportType = eImportType.AdditionalImport;
            DialogResult = true;
            m_FirstActivated = true;
            Hide();
        }
    }
}
