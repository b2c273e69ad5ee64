/*
 * Drives the main 3D window's side-panel modes and a set of helper handlers that share its scene
 * state. The side-panel radio buttons and the panel show/hide logic set m_SidePanel_ModeSelection
 * and m_IsMultipleSelectionMode. GetTabletModeFromRegistry compares the system tablet flag with
 * the cached m_IsTabletMode. Handlers that edit m_SelectedModels or m_SceneModels usually finish
 * with UndoPushExecute and a RenderScene call using m_Camera. Paint checks run from
 * updatePasteModelPaintColor or updateUndoRedoMaterialPaintInfo through
 * existColorInformationInDrawing and isColor4NearlyEqual, falling back to setModelToDefaultPaint.
 * SceneFileConvertVer4 relies on getObjectListWithMeshAndImageInfoEmpty, and the pre-cut service
 * window is opened by tbButtonEPreCutService_Click and torn down by EPreCutServiceWindow_Closed.
 */
using caDiy3D.Properties;
using MahApps.Metro.Controls;
using MaterialDesignThemes.Wpf;
using Microsoft.Web.WebView2.Core;
using Microsoft.Win32;
using Net3dBool;
using OpenTK;
using WindowState = System.Windows.WindowState;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Security;
using System.Net.WebSockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Resources;
using System.Windows.Threading;
using System.Xml.Serialization;
using Application = System.Windows.Application;
using Image = System.Windows.Controls.Image;
using Size = System.Windows.Size;
using MessageBox = System.Windows.MessageBox;
using Color = System.Windows.Media.Color;
using System.Security.Policy;
using PdfSharp.Pdf.Content.Objects;
using Microsoft.Web.WebView2.Wpf;

namespace caDiy3D
{
    public partial class MainWindow : MetroWindow
    {
        /// <summary>
        /// Closes the first running PDF viewer window whose title contains one of the four manual
        /// title constants. The viewer's process name comes from m_PDFProcessName. When that is
        /// empty it comes from the registry value read below, and if neither yields a name, no
        /// process is touched.
        /// </summary>
        private void closeOpenedManuals()
        {
            var proccessname = m_PDFProcessName;
            if (string.IsNullOrEmpty(proccessname))
            {
                try
                {
                    // The unnamed default value of this HKEY_CLASSES_ROOT key holds the viewer
                    // executable path. Any registry exception is swallowed and treated as no
                    // viewer, so the method then returns early.
                    var adobepath = Registry.GetValue(@"HKEY_CLASSES_ROOT\Software\Adobe\Acrobat\Exe", String.Empty, string.Empty) as string;
                    if (!string.IsNullOrEmpty(adobepath))
                    {
                        // Quotes are stripped first so the file name carries no trailing quote.
                        // For example, a value of "C:\Apps\viewer.exe" becomes viewer, the
                        // extension-less form that Process.GetProcessesByName matches.
                        adobepath = adobepath.Replace("\"", "");
                        proccessname = Path.GetFileNameWithoutExtension(adobepath);
                    }
                }
                catch
                {
                    proccessname = string.Empty;
                }
            }

            if (string.IsNullOrEmpty(proccessname))
                return;

            // An empty result array from GetProcessesByName simply skips the loop.
            var adobe_processes = Process.GetProcessesByName(proccessname);
            foreach (Process p in adobe_processes)
            {
                // Processes without a main window report an empty title and are skipped, since
                // CloseMainWindow needs a window to send its close request to.
                if (!string.IsNullOrEmpty(p.MainWindowTitle))
                {
                    if (p.MainWindowTitle.Contains(PDF_JAPANESE) || p.MainWindowTitle.Contains(PDF_ENGLISH) ||
                        p.MainWindowTitle.Contains(PDF_JAPANESE_USER) || p.MainWindowTitle.Contains(PDF_ENGLISH_USER))
                    {
                        // CloseMainWindow only asks the window to close, and the 300 ms sleep
                        // gives it time before the caller continues. The return right after means
                        // at most one matching window is closed per call.
                        p.CloseMainWindow();
                        Thread.Sleep(300);

                        return;
                    }

                }
            }
        }

        /// <summary>
        ///  タブレットモードを管理
        /// </summary>
        /// true：タブレットモード
        /// false：通常モード
        public static bool IsTabletMode { get { return m_IsTabletMode; } }

        /// <summary>
        /// サイドパネルのモード切替ラジオボタンのイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SidePanel_ModeButtonChecked(object sender, RoutedEventArgs e)
        {
            // セレクタ変形
            string tag = (sender as System.Windows.Controls.RadioButton).Tag.ToString();
            // Maps the radio button Tag to a side-panel mode. Only Select and Multiple change
            // m_IsMultipleSelectionMode; Zoom, Pan and CameraRotate keep its previous value, and
            // an unrecognised tag changes nothing.
            switch (tag)
            {
                case "Select":
                    m_SidePanel_ModeSelection = SP_ModeSelection.e_Select;
                    m_IsMultipleSelectionMode = false;
                    break;

                case "Multiple":
                    m_SidePanel_ModeSelection = SP_ModeSelection.e_MultiSelect;
                    m_IsMultipleSelectionMode = true;
                    break;

                case "Zoom":
                    m_SidePanel_ModeSelection = SP_ModeSelection.e_Zoom;
                    break;

                case "Pan":
                    m_SidePanel_ModeSelection = SP_ModeSelection.e_Pan;
                    break;

                case "CameraRotate":
                    m_SidePanel_ModeSelection = SP_ModeSelection.e_CameraRotate;
                    break;
            }
        }

        /// <summary>
        /// レジストリからタブレットモードを取得
        /// </summary>
        private bool GetTabletModeFromRegistry()
        {
            // Returns true only when the registry's TabletMode value differs from the cached
            // m_IsTabletMode, and updates the cache as a side effect, so callers redraw only on an
            // actual switch. If the key can't be opened, the cached flag itself is returned
            // unchanged.
            bool flg = m_IsTabletMode;

            RegistryKey key = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\ImmersiveShell");
            if(key != null)
            {
                // A missing TabletMode value defaults to 0, which Convert.ToBoolean turns into
                // false; any nonzero value becomes true.
                m_IsTabletMode = Convert.ToBoolean(key.GetValue("TabletMode", 0));
                key.Close();


                //ユーザーの操作待ちの場合も来る可能性があるので、ひっくり返った時だけ再描画する
                if(m_IsTabletMode != flg)
                {
                    // Example: the cache is false and the registry holds 1, so m_IsTabletMode
                    // becomes true and the method returns true. A second call with the registry
                    // still at 1 returns false.
                    flg = true;
                }
                else
                {
                    flg = false;
                }
            }

            return flg;
        }

        /// <summary>
        /// モード切り替えの画像が表示されているかどうかで動作が変わる
        /// </summary>
        /// <param name="IsVisiblity"></param>
        private void ModeSelection_VisibleChanged(bool IsVisiblity)
        {
            // 非表示にする場合
            if (IsVisiblity == false)
            {
                // Only a positive width is remembered. Hiding an already collapsed panel (width 0)
                // therefore doesn't overwrite the last open width, which the show branch restores.
                if (MainGrid.ColumnDefinitions[0].Width.Value > 0)
                {
                    // 最後に開いていたパネルの幅を取得
                    m_ModeSelectionPanelWidth = MainGrid.ColumnDefinitions[0].Width.Value;
                }
                
                // サイドパネルを折り畳む
                MainGrid.ColumnDefinitions[0].Width = new GridLength(0);
                // MinWidth has to drop to 0 as well; in WPF a MinWidth larger than Width wins, so
                // the column would otherwise stay open at its minimum.
                MainGrid.ColumnDefinitions[0].MinWidth = 0;
               
                if (gridSplitterModeSelectionPanel != null)
                {
                    gridSplitterModeSelectionPanel.Width = 0;
                }

                // 閉じる際にアプリケーション設定のModeSelectionPanelWidthを保持しておく。次回起動時に前回幅を読み込む
                m_Settings.ModeSelectionPanelWidth = m_ModeSelectionPanelWidth;
                
                // 不要な要素を非表示にする
                gridModeSelectionSidePanel.Visibility = System.Windows.Visibility.Hidden;
                gridSplitterModeSelectionPanel.Visibility = System.Windows.Visibility.Hidden;

                // 以下、表示の関係で更新が必要らしいので更新する
                _2xUtility.DoEvents();

                // セレクタのモードを切り替える
                m_SidePanel_ModeSelection = SP_ModeSelection.e_Select;
                // Whatever mode was active, hiding the panel resets the selector to plain single
                // selection and turns multiple selection off.
                m_IsMultipleSelectionMode = false;
            }
            else
            {
                // 折り畳んだのを戻す処理
                gridModeSelectionSidePanel.Visibility = System.Windows.Visibility.Visible;
                gridSplitterModeSelectionPanel.Visibility = System.Windows.Visibility.Visible;

                // サイドパネルの幅を指定してオープンする
                MainGrid.ColumnDefinitions[0].Width = new GridLength(m_ModeSelectionPanelWidth);
                // Reopening uses the width saved on the last hide and restores the minimum-width
                // constant, so the splitter can't drag the panel narrower than that. The splitter
                // is given a width of 4 again so it can be grabbed.
                MainGrid.ColumnDefinitions[0].MinWidth = const_MODESELECTION_PANEL_MIN_W;

                if (gridSplitterModeSelectionPanel != null)
                {
                    gridSplitterModeSelectionPanel.Width = 4;
                }

                //パネル幅変更時に該当のトグルボタンが選択されていない場合があったためチェックを入れる
                SidePanel_ButtonSelect.IsChecked = true;

                // 以下、表示の関係で更新が必要らしいので更新する
                _2xUtility.DoEvents();
            }

            // 再描画
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }

        /// <summary>
        /// 寸法記号をセットする
        /// </summary>
        private void comboDimensionSymbol_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // bchanged records whether any dimension actually took a new symbol, so an undo step
            // is pushed only for a real edit. The scene is redrawn in finally, so it happens even
            // if the loop throws, but not on the two early returns.
            bool bchanged = false;

            if (m_SelectedModels == null)
            {
                return;
            }

            if (comboDimensionSymbol.SelectedIndex < 0)
            {
                return;
            }
            try
            {
                string symbol = getSelectedDimensionSymbol();

                foreach (_2xObject model in m_SelectedModels)
                {
                    _2xDimension dimention = model as _2xDimension;
                    // Non-dimension selections give null from the as-cast and are skipped.
                    // Dimensions that already carry the chosen symbol are left alone, so
                    // reselecting the same entry pushes no undo step.
                    if ((dimention != null) && dimention.DimensionSymbol != symbol)
                    {
                        dimention.DimensionSymbol = symbol;
                        dimention.ResetText();
                        bchanged = true;
                    }
                }
            }
            finally
            {
                if (bchanged)
                {
                    UndoPushExecute(false);
                }
                RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
            }
        }

        /// <summary>
        /// Turns the combo index into the symbol string: 1 gives "□", 2 gives "Φ", and 0 or any
        /// other index gives an empty string. getIndex_DimensionSymbolCombobox is the inverse, so
        /// both switches must stay in step.
        /// </summary>
        string getSelectedDimensionSymbol()
        {
            string symbol = "";
            switch (comboDimensionSymbol.SelectedIndex)
            {
                case 0:
                    break;
                case 1:
                    symbol = "□";
                    break;
                case 2:
                    symbol = "Φ";
                    break;
            }
            return symbol;
        }

        /// <summary>
        /// Reverse mapping used to preselect the combo: "□" maps to 1 and "Φ" to 2, while a null
        /// dimension or any other symbol maps to 0.
        /// </summary>
        int getIndex_DimensionSymbolCombobox(_2xDimension dim)
        {
            int index = 0;
            if (dim != null)
            {
                switch (dim.DimensionSymbol)
                {
                    case "□":
                        index = 1;
                        break;
                    case "Φ":
                        index = 2;
                        break;
                }
            }
            return index;
        }

        /// <summary>
        /// Rewrites a scene file in place in the "5.0" layout. It deserializes the file, moves
        /// boolean mesh and picture image data into shared tables via
        /// getObjectListWithMeshAndImageInfoEmpty, and serializes the result back. Returns false on
        /// any exception; the wait cursor set at the start is cleared on both outcomes.
        /// </summary>
        bool SceneFileConvertVer4(string filename)
        {
            bool retVal = false;
            bool isChangeToWritable = false;

            Cursor = Cursors.Wait;
            try
            {
                FileInfo oldfile = new FileInfo(filename);
                // A read-only flag is cleared so the file can be overwritten. isChangeToWritable
                // remembers to set the flag again once writing is done.
                if (oldfile.IsReadOnly)
                {
                    isChangeToWritable = true;
                    oldfile.IsReadOnly = false;
                }

                //firstread
                _2xFile loadfile = new _2xFile();
                XmlSerializer dserializer = new XmlSerializer(typeof(_2xFile));
                StreamReader dsr = new StreamReader(filename, new UTF8Encoding(false));
                loadfile = (_2xFile)dserializer.Deserialize(dsr);

                loadfile.Version = "5.0";

                List<_2xBooleanMeshInfo> list_BooleanMeshInfo = new List<_2xBooleanMeshInfo>();
                List<_2xPictureImageInfo> list_PictureImageInfo = new List<_2xPictureImageInfo>();
                List<_2xObject> loadObjectList = getObjectListWithMeshAndImageInfoEmpty(loadfile.listObject, ref list_BooleanMeshInfo, ref list_PictureImageInfo);

                loadfile.listObject = loadObjectList;
                loadfile.listBooleanMeshInfo = list_BooleanMeshInfo;
                loadfile.listPictureImageInfo = list_PictureImageInfo;

                // The reader is closed before a writer opens the same path, because the reader's
                // open handle only shares read access and would block the overwrite.
                dsr.Close();


                XmlSerializerNamespaces n = new XmlSerializerNamespaces();
                // Mapping an empty prefix to an empty namespace stops XmlSerializer from writing
                // its default xmlns:xsi and xmlns:xsd declarations on the root element.
                n.Add(string.Empty, string.Empty);

                dserializer = new XmlSerializer(typeof(_2xFile));

                StreamWriter sw = null;
                try
                {
                    // UTF8Encoding(false) makes the writer emit UTF-8 with no byte-order mark.
                    sw = new StreamWriter(filename, false, new UTF8Encoding(false));
                }
                catch
                {
                    // If the original path can't be opened for writing, the output goes to the
                    // temp folder under the same file name. filename then points there, so the
                    // read-only restore below applies to the temp file, and the method still
                    // returns true.
                    filename = _2xUtility.TempPath + Path.GetFileName(filename);
                    sw = new StreamWriter(filename, false, new UTF8Encoding(false));
                }


                dserializer.Serialize(sw, loadfile, n);
                sw.Close();

                if (isChangeToWritable)
                {
                    oldfile = new FileInfo(filename);
                    oldfile.IsReadOnly = true;
                }

                retVal = true;
            }
            catch
            {
                retVal = false;
            }
            Cursor = null;

            return retVal;
        }

        /// <summary>
        /// Splits heavy data out of boolean and picture models. Each such model is rebuilt as a
        /// _2xBoolean or _2xPicture that keeps its UniqueID. Its mesh or image info is added to a
        /// table once per distinct value, and the model keeps only the table ID while its own data
        /// is emptied. Other models pass through unchanged; if there are no boolean or picture
        /// models, the input list instance itself is returned.
        /// </summary>
        private List<_2xObject> getObjectListWithMeshAndImageInfoEmpty(List<_2xObject> listObjectModels, ref List<_2xBooleanMeshInfo> listBooleanMeshInfo, ref List<_2xPictureImageInfo> lstPictureImageInfo)
        {
            int nBooleanCount = listObjectModels.Count(x => {return x.ModelType == ModelType.eModelTypeBoolean;});
            int nPictureCount = listObjectModels.Count(x => {return x.ModelType == ModelType.eModelTypePicture;});

            // listBooleanMeshInfo is replaced with a fresh list, while lstPictureImageInfo keeps
            // the caller's list and is appended to.
            listBooleanMeshInfo = new List<_2xBooleanMeshInfo>();

            List<_2xObject> result = new List<_2xObject>();
            if ((nBooleanCount > 0) || (nPictureCount > 0))
            {
                foreach (_2xObject obj in listObjectModels)
                {
                    switch (obj.ModelType)
                    {
                        case ModelType.eModelTypeBoolean:
                            {
                                _2xBoolean booleanModel = new _2xBoolean(obj);
                                booleanModel.UniqueID = obj.UniqueID;

                                _2xBooleanMeshInfo meshinfo = new _2xBooleanMeshInfo(booleanModel);
                                int meshInfoID = -1;
                                // Contains and IndexOf rely on _2xBooleanMeshInfo equality, so
                                // models with equal mesh info share one entry. IDs are 1-based in
                                // order of first appearance: booleans A, B and A2, where A2 equals
                                // A, get IDs 1, 2 and 1, and the table holds two entries.
                                if (!listBooleanMeshInfo.Contains(meshinfo))
                                {
                                    meshinfo.MeshInfoID = listBooleanMeshInfo.Count + 1;
                                    meshInfoID = meshinfo.MeshInfoID;
                                    listBooleanMeshInfo.Add(meshinfo);
                                }
                                else
                                {
                                    int idx = listBooleanMeshInfo.IndexOf(meshinfo);
                                    meshInfoID = listBooleanMeshInfo[idx].MeshInfoID;
                                }

                                booleanModel.MeshInfoID = meshInfoID;
                                // The model's own vertex and face data are replaced with empty
                                // collections only after meshinfo was built from it. From here the
                                // model is tied to its table entry only by MeshInfoID.
                                booleanModel.MeshVertex = new Vector3[0];
                                booleanModel.MeshFaceInfo = new List<FaceInfo>();
                                
                                result.Add(booleanModel);
                            }
                            break;

                        case ModelType.eModelTypePicture:
                            {
                                _2xPicture pictureModel = new _2xPicture(obj);

                                _2xPictureImageInfo imageinfo = new _2xPictureImageInfo(pictureModel);
                                int imagebase64ID = -1;

                                pictureModel.UniqueID = obj.UniqueID;

                                // Uses the same scheme as the booleans. Equal image info reuses
                                // the existing ImageBase64ID; otherwise the next ID (current count
                                // + 1) is assigned and the info is appended.
                                if (!lstPictureImageInfo.Contains(imageinfo))
                                {
                                    imageinfo.ImageBase64ID = lstPictureImageInfo.Count + 1;
                                    imagebase64ID = imageinfo.ImageBase64ID;
                                    lstPictureImageInfo.Add(imageinfo);
                                }
                                else
                                {
                                    int idx = lstPictureImageInfo.IndexOf(imageinfo);
                                    imagebase64ID = lstPictureImageInfo[idx].ImageBase64ID;
                                }

                                pictureModel.ImageBase64ID = imagebase64ID;
                                // Clearing ImageBase64 leaves ImageBase64ID as the only link
                                // between the picture and its image table entry.
                                pictureModel.ImageBase64 = "";

                                result.Add(pictureModel);
                            }
                            break;

                        default:
                            result.Add(obj);
                            break;
                    }
                }
            }
            else
            {
                result = listObjectModels;
            }

            return result;
        }

        /// <summary>
        /// Creates the format-change progress window, owned by this window and centred on screen,
        /// with Cancel hidden. DoEvents lets it paint before the caller starts its work, and the
        /// instance is handed back through the ref parameter.
        /// </summary>
        void initAndShowProgressWindow(ref ProgressWindow progress_window)
        {
            progress_window = new ProgressWindow();
            progress_window.Title = Properties.Resources.mainFormatChanging;
            progress_window.Owner = this;
            progress_window.buttonCancel.Visibility = Visibility.Hidden;
            progress_window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            progress_window.Show();
            _2xUtility.DoEvents();
        }

        /// <summary>
        /// Rolls back a cancelled material replace. If the scene differs from the m_CopySceneModels
        /// snapshot, the snapshot becomes the scene again, the drawing is marked edited and the
        /// title updated. Selected models with cut corners or rounded edges then get their shape
        /// reset.
        /// </summary>
        private void materialReplaceCanceled()
        {
            // SetEquals ignores order and duplicates and compares the objects by their equality. A
            // scene holding the same models in a different order therefore counts as unchanged,
            // and nothing is restored.
            var copyHashSet = new HashSet<_2xObject>(m_CopySceneModels);
            var sceneModelsHashSet = new HashSet<_2xObject>(m_SceneModels);
            //差分をとった場合だけ中止処理を実行
            if (!copyHashSet.SetEquals(sceneModelsHashSet))
            {
                //保持しておいた情報をもとに戻す
                m_SceneModels = m_CopySceneModels;

                // After the plain assignment above, m_SceneModels refers to the snapshot list
                // itself, so later scene edits go into that same list.
                m_DrawingEdited = true;
                SetWindowTitle(m_SceneName);

                //打ち出し項目も戻す
                List<_2xObject> sceneResetModels;
                // Only selected models whose ModelType numeric value is 4 or less are considered
                // for the shape reset.
                sceneResetModels = m_SceneModels.Where(x => x.Selected == true && ((int)x.ModelType <= 4)).ToList();
                
                if (sceneResetModels != null && sceneResetModels.Count > 0)
                {
                    foreach (var sceneEachModel in sceneResetModels)
                    {
                        // A model qualifies when any entry of CutAngles or RoundSizes is nonzero.
                        // For example, CutAngles {0, 45, 0, 0} qualifies, while all-zero angles
                        // together with all-zero sizes do not.
                        var cutAngleCount = sceneEachModel.CutAngles.Where(x => x != 0).ToList();
                        var roundSizeCount = sceneEachModel.RoundSizes.Where(x => x != 0).ToList();

                        //カットコーナかRセットがある場合
                        if (cutAngleCount.Count > 0 || roundSizeCount.Count > 0)
                        {
                            //ここでリセット処理
                            sceneEachModel.ResetShapeExec();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new list of cut-list parts. CutListPartsBase items are replaced by new
        /// instances constructed from the originals; parts of any other type are added as the same
        /// instances, so changes to those show in both lists.
        /// </summary>
        List<CutListParts> getCopyCutlistParts(List<CutListParts> listOriginalParts)
        {
            List<CutListParts> parts = new List<CutListParts>();
            foreach (CutListParts part in listOriginalParts)
            {
                var to_copy_part_base = part as CutListPartsBase;
                if (to_copy_part_base != null)
                {
                    var copied_part_base = new CutListPartsBase(to_copy_part_base);
                    parts.Add(copied_part_base);
                }
                else
                {
                    parts.Add(part);
                }
            }

            return parts;
        }

        /// <summary>
        /// For each selected comment or picture model, finds the first line of CommentText that
        /// parses as an absolute http or https URI. It stores that line, trimmed, as GuidanceURL,
        /// sets HasGuidanceURL and takes HyperLink from m_HyperLink. With no such line, only
        /// HasGuidanceURL is cleared and the old GuidanceURL stays; other model types are ignored.
        /// </summary>
        void textBoxComment_BrowserGuidance()
        {
            bool bHyperlink = false;
            Uri uriResult;
            // The alternation splits on LF, CRLF or CR. At a CRLF the \n alternative fails on the
            // \r, so \r\n matches as a single separator; "a\r\nb" yields "a" and "b", with no
            // empty line between them.
            string spliter = @"\n|\r\n|\r";
            foreach (_2xObject model in m_SelectedModels)
            {
                if (model.ModelType == ModelType.eModelTypeComment)
                {
                    _2xComment COMModel = model as _2xComment;
                    // テキストBoxの内容を(\r) (\n) (\r\n)を区切り文字に変換する
                    foreach (string commentValue in Regex.Split(COMModel.CommentText, spliter))
                    {
                        // リンクURLがある場合は、プロパティにドロップダウンリストで追加
                        // HTTPかHTTPS形式のみを認める              
                        bHyperlink = Uri.TryCreate(commentValue, UriKind.Absolute, out uriResult) && (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps);
                        // bHyperlink is reassigned for every line, so after the loop it is true
                        // only when the break fired. An empty CommentText still splits into one
                        // empty line, which fails TryCreate and clears HasGuidanceURL.
                        if (bHyperlink == true)
                        {
                            COMModel.HyperLink = m_HyperLink;
                            COMModel.HasGuidanceURL = true;
                            COMModel.GuidanceURL = commentValue.Trim();
                            break;
                        }
                    }

                    // ハイパーリンクがない場合
                    if (bHyperlink == false)
                    {
                        COMModel.HasGuidanceURL = false;
                    }
                }
                else if (model.ModelType == ModelType.eModelTypePicture)
                {
                    _2xPicture PicModel = model as _2xPicture;
                    // テキストBoxの内容を(\r) (\n) (\r\n)を区切り文字に変換する
                    foreach (string commentValue in Regex.Split(PicModel.CommentText, spliter))
                    {
                        // リンクURLがある場合は、プロパティにドロップダウンリストで追加
                        // HTTPかHTTPS形式のみを認める              
                        bHyperlink = Uri.TryCreate(commentValue, UriKind.Absolute, out uriResult) && (uriResult.Scheme == Uri.UriSchemeHttp || uriResult.Scheme == Uri.UriSchemeHttps);
                        if (bHyperlink == true)
                        {
                            PicModel.HyperLink = m_HyperLink;
                            PicModel.HasGuidanceURL = true;
                            PicModel.GuidanceURL = commentValue.Trim();
                            break;
                        }
                    }

                    // ハイパーリンクがない場合
                    if (bHyperlink == false)
                    {
                        PicModel.HasGuidanceURL = false;
                    }
                }
            }
        }

        /// <summary>
        /// Before a multi-object size change, collects the other selected models whose orientation
        /// lines up with the first selected model, grouped by that model's four local directions
        /// (+X, −X, +Z, −Z rotated by its quaternion). Each later model that is not a boolean,
        /// polygon or comment is tested. A match is stored in m_Manipulator.SizeChangeObject under
        /// that direction, together with the model's index, its matched direction and its size
        /// along that direction.
        /// </summary>
        private void MultiSizeChangeObjectSerch()
        {
            // Previous results are cleared first, so with zero or one selected model the lists
            // stay empty.
            m_Manipulator.SizeChangeObjectClear();

            if (m_SelectedModels.Count <= 1)
            {
                return;
            }

            // Operations 1 and 2 take the base model's X size as the reference length, and 3 and 4
            // take its Z size. Any other operation leaves CriteriaBeforeLength unchanged.
            if ((m_Manipulator.Operation == 1) || (m_Manipulator.Operation == 2))
            {
                m_Manipulator.CriteriaBeforeLength = m_SelectedModels[0].Size.X;
            }
            if ((m_Manipulator.Operation == 3) || (m_Manipulator.Operation == 4))
            {
                m_Manipulator.CriteriaBeforeLength = m_SelectedModels[0].Size.Z;
            }

            Vector3[] VecL = { Vector3.UnitX, -Vector3.UnitX, Vector3.UnitZ, -Vector3.UnitZ };  // 調査する方向（左、右、奥、手前）

            // 左、右、奥、手前のそれぞれの対象物をサーチ
            // 先頭の物体
            _2xObject objBase = m_SelectedModels[0];

            for (int i = 0; i < VecL.Count(); i++)
            {
                // 先頭の物体をもとに、左、右、奥、手前の方向を算出
                Vector3 targetVec = Vector3.Transform(VecL[i], objBase.Quaternion);

                // 2番目以降の物体でサーチ
                for (int j = 1; j < m_SelectedModels.Count; j++)
                {
                    //ポリゴンを検索対象物から外しました
                    ModelType modelType = m_SelectedModels[j].ModelType;
                    if (modelType != ModelType.eModelTypeBoolean &&
                        modelType != ModelType.eModelTypePolygon &&
                        modelType != ModelType.eModelTypeComment)
                    {
                        bool bSerchFlag = false;  // サーチフラグ
                        int nSerchId = 0;         // 対象物が見つかった場合は、見つかった向きIDが入る（0：x軸の正方向、1：x軸の負方向、2：z軸の正方向、3：z軸の負方向）

                        // 円柱はx軸かz軸にあたればよいので下記分岐
                        if (modelType != ModelType.eModelTypeCylinder && modelType != ModelType.eModelTypeRoundBoard)
                        {
                            // 探索対象の物体を基準にして左、右、奥、手前の方向を算出し、今回サーチの基準にしている方向と一致しているか調べる
                            for (int k = 0; k < VecL.Count(); k++)
                            {
                                // A box-like model matches when one of its own four rotated
                                // directions lies within 0.0001 of the target. For example, a
                                // model turned 180° about Y matches the unrotated base's +X with
                                // its −X (k = 1), so its X size is recorded.
                                Vector3 TmpL = Vector3.Transform(VecL[k], m_SelectedModels[j].Quaternion);
                                if ((TmpL - targetVec).Length < 0.0001f)
                                {
                                    nSerchId = k;
                                    bSerchFlag = true;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Cylinders and round boards test only their Z directions, k = 2
                            // before k = 3, stopping at the first hit. An exact match records that
                            // direction; a Z direction perpendicular to the target (absolute dot
                            // product under 0.0001) records id 0, so the model's X size is
                            // compared.
                            for (int k = 2; k < 4; k++)
                            {
                                Vector3 TmpL = Vector3.Transform(VecL[k], m_SelectedModels[j].Quaternion);

                                // 円柱回転時にベクトルの特異性の影響がでないようにします
                                if ((TmpL - targetVec).Length < 0.0001f)
                                {
                                    nSerchId = k;
                                    bSerchFlag = true;
                                    break;
                                }
                                if (Math.Abs(Vector3.Dot(TmpL, targetVec)) < 0.0001f)
                                {
                                    nSerchId = 0;
                                    bSerchFlag = true;
                                    break;
                                }
                            }
                        }

                        // サーチに引っかかったらMultiSizeChangeObjectに格納する
                        if (bSerchFlag == true)
                        {
                            // Ids 0 and 1 lie on the X axis and ids 2 and 3 on the Z axis, which
                            // picks Size.X or Size.Z. The entry goes into the list for the base
                            // direction i, not the matched direction.
                            float sizeCompare = 0f;  // サイズ比較用
                            if ((nSerchId == 0) || (nSerchId == 1))
                            {
                                sizeCompare = m_SelectedModels[j].Size.X;
                            }
                            else
                            {
                                sizeCompare = m_SelectedModels[j].Size.Z;
                            } 
                            m_Manipulator.SizeChangeObject[i].Add(new MultiSizeChangeObject(j, nSerchId, sizeCompare, m_SelectedModels[j].ModelType));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Color4's byte constructor scales each 0–255 channel to the 0–1 range. For example, R 255
        /// and G 128 become 1.0 and about 0.502, and alpha is converted the same way.
        /// </summary>
        Color4 getColor4FromMediaColor(Color mediaColorToConvert)
        {
            Color4 opentkColor;
            opentkColor = new Color4(mediaColorToConvert.R, mediaColorToConvert.G, mediaColorToConvert.B, mediaColorToConvert.A);
            return opentkColor;
        }

        /// <summary>
        /// A pasted model keeps its paint only if its PaintID is positive and a paint with that ID
        /// and a matching colour exists in this drawing; otherwise it falls back to default paint.
        /// Models with an ID of 0 or less are left as they are.
        /// </summary>
        void updatePasteModelPaintColor(_2xObject model)
        {
            //塗装色が未保存の場合はモデルの色を標準色に設定する
            if (model.PaintID > 0  && !existColorInformationInDrawing(model))
            {
                setModelToDefaultPaint(model);
            }
        }

        /// <summary>
        /// Returns true only when the model's PaintID is found and its diffuse RGB matches that
        /// paint's colour. The paint set lists are searched before m_UsingPaintSet, and the first
        /// ID match decides the result. A missing paint manager or list returns false without
        /// checking m_UsingPaintSet.
        /// </summary>
        bool existColorInformationInDrawing(_2xObject model)
        {
            if (m_PaintSetManager == null || m_PaintSetManager.PaintSetList == null)
            {
                return false;
            }

            //デフォルト以外は塗装色リストから検索する
            foreach (var plylist in m_PaintSetManager.PaintSetList)
            {
                foreach (_2xPaintings paint in plylist.PaintList)
                {
                    if (model.PaintID == paint.PaintID)
                    {
                        return isColor4NearlyEqual(model, paint);
                    }
                }
            }

            foreach (_2xPaintings paint in m_UsingPaintSet.PaintList)
            {
                if (model.PaintID == paint.PaintID)
                {
                    return isColor4NearlyEqual(model, paint);
                }
            }

            return false;
        }

        /// <summary>
        /// Resets the model to default paint: PaintID becomes -1, which the positive-ID checks
        /// treat as unpainted, along with a default Color4 diffuse and zero specular. Pictures
        /// additionally get a white background and TextureChange set to true.
        /// </summary>
        void setModelToDefaultPaint(_2xObject model)
        {
            //テクスチャIDは_2xModelManipulatorで初期化される
            model.PaintID = -1;
            model.PaintDiffuse = new Color4();
            model.PaintSpecular = 0f;

            if (model.ModelType == ModelType.eModelTypePicture)
            {
                _2xPicture pictureModel = (_2xPicture)model;
                pictureModel.BackColor = System.Drawing.Color.White;
                pictureModel.TextureChange = true;
            }
        }

        /// <summary>
        /// Applies the pasted-model rule to every scene model: each one whose positive PaintID no
        /// longer matches a paint in the drawing is reset to default paint. The cut-list paint
        /// totals are rebuilt once, and only if at least one model changed.
        /// </summary>
        void updateUndoRedoMaterialPaintInfo()
        {
            //塗装色が未保存の場合はモデルの色を標準色に設定する
            //塗装色YがDrawing内で存在しない場合は、標準色に設定し描画する
            //塗装色をもったモデルを削除してStackの上部に、当該モデルをもつ
            //Undoをスタックした際の対応
            bool Execute = false;
            foreach (_2xObject model in m_SceneModels)
            {
                if (model.PaintID > 0 && !existColorInformationInDrawing(model))
                {
                    setModelToDefaultPaint(model);
                    Execute = true;
                }
            }

            if (Execute == true)
                m_CutListManager.RefreshPaintAggregateList(m_SceneModels);
        }

        /// <summary>
        /// Compares only R, G and B, each within 0.00001, so a difference in alpha alone still
        /// counts as equal.
        /// </summary>
        bool isColor4NearlyEqual(_2xObject model, _2xPaintings paint)
        {
            Color4 color4FromMediaColor = getColor4FromMediaColor(paint.PaintColor);
            Color4 modelColor = model.PaintDiffuse;

            if (_2xUtility.floatEqual(modelColor.R, color4FromMediaColor.R, 0.00001f) &&
                _2xUtility.floatEqual(modelColor.G, color4FromMediaColor.G, 0.00001f) &&
                _2xUtility.floatEqual(modelColor.B, color4FromMediaColor.B, 0.00001f))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The undo step is recorded when the scrollbar loses mouse capture, and only if something
        /// is selected.
        /// </summary>
        private void scrollScrewPosition_LostMouseCapture(object sender, MouseEventArgs e)
        {
            //選択がないんだったらUndoプッシュ処理できない
            if (m_SelectedModels == null || m_SelectedModels.Count <= 0)
                return;

            //ここでUndo情報更新
            UndoPushExecute(false);

        }

        /// <summary>
        /// Returns true when the network check reports no error and the model download folder
        /// exists or can be created. Otherwise it shows the error, with the exception message
        /// appended for a folder failure, and returns false. IsNetworkAvailable returns error text,
        /// and the folder step runs only when that text is null or empty.
        /// </summary>
        bool canOpenOnlineModelsWindow()
        {
            string erromsg = _2xUtility.IsNetworkAvailable();

            if (string.IsNullOrEmpty(erromsg))
            {
                var download_folder = OpenListWindow.GetModelsDownloadFolder();
                if (!Directory.Exists(download_folder))
                {
                    try
                    {
                        Directory.CreateDirectory(download_folder);
                    }
                    catch(Exception e)
                    {
                        erromsg = Properties.Resources.mainErrorOnlineWindowOpen + Environment.NewLine + e.Message;
                    }
                }
            }

            if (!string.IsNullOrEmpty(erromsg))
            {
                CustomMessageBox.Show(this, erromsg, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns the value last computed by SetObjectSameSetID.
        /// </summary>
        private int GetObjectSameSetID()
        {
            return m_ObjectSameSetID;
        }

        /// <summary>
        /// Sets the next same-set ID to one more than the largest SameSetID in the scene, with 1 as
        /// the floor. IDs 0, 3 and 2 give 4; an empty scene, or one where every ID is 1 or less,
        /// gives 2.
        /// </summary>
        private void SetObjectSameSetID(List<_2xObject> Scene)
        {
            int set_id = 1;

            foreach (_2xObject obj in Scene)
            {
                if (set_id < obj.SameSetID)
                    set_id = obj.SameSetID;
            }

            set_id++;

            m_ObjectSameSetID = set_id;
        }

        /// <summary>
        /// Items 0, 1 and 2 run the floor, drop and floor-all placement commands. Index -1, set
        /// when the popup opens, matches no case and does nothing.
        /// </summary>
        private void SpecialMoveListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (ListView_SpecialMove.SelectedIndex)
            {
                case 0:
                    Command_PutFloor();
                    break;
                case 1:
                    Command_PutDrop();
                    break;
                case 2:
                    Command_PutFloorAll();
                    break;
            }
        }

        /// <summary>
        /// Clearing the selection each time the popup opens lets the same item be chosen again,
        /// because reselecting an already selected item would not raise SelectionChanged.
        /// </summary>
        private void SpecialMovePopupBox_Opened(object sender, RoutedEventArgs e)
        {
            ListView_SpecialMove.SelectedIndex = -1;
        }

        /// <summary>
        /// Indices 0 to 2 start union, difference and intersection, passing the operation name
        /// together with its localized caption.
        /// </summary>
        private void BooleanListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (ListView_Boolean.SelectedIndex)
            {
                case 0:
                    BooleanOperation("Union", Properties.Resources.mainMenuhomeprocessUnion);
                    break;
                case 1:
                    BooleanOperation("Difference", Properties.Resources.mainMenuhomeprocessdiff);
                    break;
                case 2:
                    BooleanOperation("Intersection", Properties.Resources.mainMenuhomeprocessintersection);
                    break;
            }
        }

        private void BooleanPopupBox_Opened(object sender, RoutedEventArgs e)
        {
            ListView_Boolean.SelectedIndex = -1;
        }

        /// <summary>
        /// Ungrouping runs only while the toolbar ungroup button is enabled, so the list item
        /// follows that button's state.
        /// </summary>
        private void GroupingListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (ListView_Grouping.SelectedIndex)
            {
                case 0:
                    Command_EditGrouping();
                    break;
                case 1:
                    if (tbButtonUngrouping.IsEnabled == true)
                    {
                        Command_EditUnGrouping();
                    }
                    break;
            }
        }

        private void GruopingPopupBox_Opened(object sender, RoutedEventArgs e)
        {
            ListView_Grouping.SelectedIndex = -1;
        }

        /// <summary>
        /// Hide always runs, while Show all runs only while its toolbar item is enabled.
        /// </summary>
        private void ShowOrHideListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (ListView_ShowOrHide.SelectedIndex)
            {
                case 0:
                    Command_EditHide();
                    break;
                case 1:
                    if (toolBarHome_ListViewItem_ShowAll.IsEnabled == true)
                    {
                        Command_EditShow();
                    }
                    break;
            }
        }

        private void ShowOrHidePopupBox_Opened(object sender, RoutedEventArgs e)
        {
            ListView_ShowOrHide.SelectedIndex = -1;
        }

        /// <summary>
        /// Captures the scene as a preview for the posting dialog, which is shown only if GetToken
        /// succeeds; otherwise the dialog is closed and a network error is reported. The scene is
        /// then redrawn in screen mode, because the capture rendered it in posting mode.
        /// </summary>
        private void ButtonClick_PostingCaptureToTwitter(object sender, RoutedEventArgs e)
        {
            CustomTweetDialog TweetDialog = new CustomTweetDialog
            {
                Image = GetSceneCaprute() //表示用のプレビュー画像取得
            };

            TweetDialog.CreateImagePreview();

            if (TweetDialog.GetToken())
            {
                TweetDialog.ShowDialog();
            }
            else
            {
                TweetDialog.Close();
                CustomMessageBox.Show(this, Properties.Resources._2xUtilityNetworkErrorMsg, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Error);
            }

            //テキストラベルがツイート時に表示されないように再描画
            RenderScene(RenderMode.RENDER_SCREEN, m_SceneModels, m_Camera);
        }

        /// <summary>
        /// Renders the scene in posting mode and reads its pixels with GL.ReadPixels straight into
        /// the locked bitmap memory. BGRA unsigned bytes match the in-memory byte order of
        /// Format32bppArgb on little-endian machines, so no channel swap is needed. OpenGL rows
        /// start at the bottom, and Rotate180FlipX amounts to a vertical flip that turns the image
        /// upright.
        /// </summary>
        private System.Drawing.Bitmap GetSceneCaprute()
        {
            var bmp = new System.Drawing.Bitmap(glControl1.Width, glControl1.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            RenderScene(RenderMode.RENDER_SNS_POSTING, m_SceneModels, m_Camera);
            Rectangle rect = new Rectangle(0, 0, glControl1.Width, glControl1.Height);
            BitmapData bmp_data = bmp.LockBits(rect, ImageLockMode.ReadWrite, bmp.PixelFormat);
            OpenTK.Graphics.OpenGL.GL.ReadPixels(0, 0, glControl1.Width, glControl1.Height, OpenTK.Graphics.OpenGL.PixelFormat.Bgra, OpenTK.Graphics.OpenGL.PixelType.UnsignedByte, bmp_data.Scan0);
            bmp.UnlockBits(bmp_data);
            bmp.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);
            return bmp;
        }

        /// <summary>
        /// Opens the pre-cut service window after a chain of gates, any of which can end the
        /// handler. The gates are: the network check; the cut list containing parts of the brand
        /// named by the ePreCut resource; a save if the drawing was edited; and the WebView2 check.
        /// An existing window is restored and activated instead of being created again.
        /// </summary>
        private void tbButtonEPreCutService_Click(object sender, RoutedEventArgs e)
        {
            //ネットワーク状況確認
            string msg = _2xUtility.IsNetworkAvailable();

            if (!string.IsNullOrWhiteSpace(msg))
            {
                CustomMessageBox.Show(this, msg, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            if (!m_CutListManager.MatchBrandName(Properties.Resources.ePreCut))
            {
                if (m_EPreCutServiceWindow != null)
                {
                    m_EPreCutServiceWindow.Close();
                }
                
                // Yes and No each open a web page via Process.Start, and Cancel does nothing. In
                // all three cases the handler returns without opening the window.
                var dlgResult = CustomMessageBox.Show(this, Properties.Resources.MsgMainWindowNoPrecutModels, Properties.Resources.mainmsgTtlConf, Properties.Resources.IdonotDownload, Properties.Resources.AboutVeldatixDeliveryService, Properties.Resources.UpdatebtnClose_OK);

                switch (dlgResult)
                {
                    case MessageBoxResult.Yes:
                        {
                            Process.Start("http://www.diy-design-tool.example/wp/material_standard_download/");
                        }
                        break;

                    case MessageBoxResult.No:
                        {
                            Process.Start("http://www.diy-design-tool.example/wp/introduction_delivery/");
                        }
                        break;

                    case MessageBoxResult.Cancel:
                        break;
                }

                return;
            }

            //編集済みだったらOverwriteSaveExecuteを実行するかどうか確認
            if (m_UndoManag.Edited || m_DrawingEdited)
            {
                if (m_EPreCutServiceWindow != null)
                {
                    m_EPreCutServiceWindow.Close();
                }
                var res = CustomMessageBox.Show(this, Properties.Resources.MsgMainWindowSaveCnfPrecutDrawing, Properties.Resources.mainmsgTtlConf, MessageBoxButton.YesNo, MessageBoxImage.Information);
                if (res == MessageBoxResult.Yes)
                {
                    // m_CreatingKicoribinWindow is true only while OverwriteSaveExecute runs, and
                    // is cleared on both outcomes. A false result ends the handler, and answering
                    // No ends it as well.
                    m_CreatingKicoribinWindow = true;
                    if ( !OverwriteSaveExecute() )
                    {
                        m_CreatingKicoribinWindow = false;
                        return;
                    }
                    m_CreatingKicoribinWindow = false;
                }
                else
                {
                    return;
                }
            }

            //ネイティブ側のMessageBox追加・修正・変更の対応
            if (!CheckWebView2(WebView2InstallMsg.e_Kicoribin))
                return;

            // If the window is already open, it is un-minimized and brought to the front rather
            // than created a second time.
            if (m_EPreCutServiceWindow != null)
            {
                if (m_EPreCutServiceWindow.WindowState == WindowState.Minimized)
                {
                    m_EPreCutServiceWindow.WindowState = WindowState.Normal;
                }

                m_EPreCutServiceWindow.Activate();
                return;
            }

            // The wait cursor override is set before the cut-list collection and window setup
            // below.
            Mouse.OverrideCursor = Cursors.Wait;

            List<System.Windows.UIElement> cutlistBaseList = new List<System.Windows.UIElement>();
            m_CutListManager.GetCutBaseList(cutlistBaseList);

            m_EPreCutServiceWindow = new EPreCutServiceWindow(cutlistBaseList);
            // Closed is hooked before the window is shown, so EPreCutServiceWindow_Closed runs
            // whenever it goes away. WebView initialization completion is routed to
            // WebView_CoreWebView2InitializationCompleted.
            m_EPreCutServiceWindow.Closed += EPreCutServiceWindow_Closed;
            m_EPreCutServiceWindow.webView.CoreWebView2InitializationCompleted += WebView_CoreWebView2InitializationCompleted;
            m_EPreCutServiceWindow.InitializeAsync();
            m_EPreCutServiceWindow.Owner = this;

            // The main window stays disabled while the service window exists, and
            // EPreCutServiceWindow_Closed enables it again.
            IsEnabled = false; // wait operation.
            // Show runs first so the window and its content are created; the Hide right after
            // keeps it off screen.
            m_EPreCutServiceWindow.Show();

            // Prior to loading the webpage, hide the window.
            m_EPreCutServiceWindow.Hide();
        }

        /// <summary>
        /// Disposes the WebView and clears the field, so the next click creates a fresh window. It
        /// also resets m_CreatingKicoribinWindow and re-enables the main window.
        /// </summary>
        private void EPreCutServiceWindow_Closed(object sender, EventArgs e)
        {
            if (m_EPreCutServiceWindow != null)
            {
                if (m_EPreCutServiceWindow.webView != null)
                {
                    m_EPreCutServiceWindow.webView.Dispose();
                }
                m_EPreCutServiceWindow = null;
            }

            m_CreatingKicoribinWindow = false;
            IsEnabled = true;
        }

        /// <summary>
        /// A read-only view of the ShowDistanceLines setting, read from m_Settings on every access
        /// so it follows changes there.
        /// </summary>
        private bool m_ShowDistanceLines { get => m_Settings.ShowDistanceLines; }

        private void ToggleButtonDistanceCommand_Checked(object sender, RoutedEventArgs e)
        {
            Command_MeasureDistanceMode();
        }

    }
}
