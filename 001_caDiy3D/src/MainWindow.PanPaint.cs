/*
 * Loads, edits and saves the paint sets shown in the paint-set combo box, and keeps
 * m_UsingPaintSet (copies of the paints that scene models refer to) in step with them.
 * InitPaintSet fills the combo box in a fixed layout: the using-paint set at index 0, a separator,
 * preset and user sets read from XML files, a second separator, and a final entry that requests a
 * new set. The selection handler, the edit and delete buttons, and UpdateMyPaintSetFiles all
 * depend on that layout. Edits set m_PaintSetEdited, which CheckPaintSetSaved uses to prompt
 * before closing. The two CompPaintData overloads give paints from a loaded model a new ID when
 * they no longer match a known set paint.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Configuration;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using OpenTK;
using System.Xml.Serialization;
using System.IO.Compression;
using MahApps.Metro.Controls;

namespace caDiy3D
{
    public partial class MainWindow : MetroWindow
    {
        /// <summary>
        /// Decodes the Base64 text and inflates the bytes as raw Deflate data. System.Drawing then
        /// parses the result as an image, and the image is re-encoded as PNG into a WPF
        /// BitmapImage. BitmapCacheOption.OnLoad makes EndInit read the whole stream, so the image
        /// stays usable after the using block disposes the MemoryStream.
        /// </summary>
        private System.Windows.Media.Imaging.BitmapImage ConvertBase64ToBmpImg(string base64Imgdata)
        {
            // Base64文字列をbyte配列に変換
            byte[] data = System.Convert.FromBase64String(base64Imgdata);

            byte[] buff = new byte[1024];
            System.IO.MemoryStream ms = new System.IO.MemoryStream(data);
            System.IO.MemoryStream ms2 = new System.IO.MemoryStream();
            System.IO.Compression.DeflateStream defStream =
            new System.IO.Compression.DeflateStream(ms, System.IO.Compression.CompressionMode.Decompress);
            // Read returns 0 only when the decompressed data is used up, which ends the copy into
            // ms2; each pass copies at most 1024 bytes.
            while (true)
            {
                int readSize = defStream.Read(buff, 0, buff.Length);
                if (readSize == 0)
                {
                    break;
                }
                ms2.Write(buff, 0, readSize);
            }
            defStream.Close();
            byte[] bmpData = ms2.ToArray();
            // ImageConverter.ConvertFrom accepts a byte array in any format GDI+ can read, so the
            // inflated data may be BMP, PNG or similar.
            System.Drawing.ImageConverter converter = new System.Drawing.ImageConverter();
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap((System.Drawing.Image)converter.ConvertFrom(bmpData));

            BitmapImage bitmapImage = new BitmapImage();

            using (MemoryStream memory = new MemoryStream())
            {
                bitmap.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
                memory.Seek(0, System.IO.SeekOrigin.Begin);
                bitmapImage.BeginInit();
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.StreamSource = memory;
                bitmapImage.EndInit();
            }

            return bitmapImage;
        }
        /// <summary>
        /// Builds the combo box once: the using set, a separator, preset sets, user sets, a
        /// separator and the trailing new-set entry. Loaded sets are also registered in
        /// m_PaintSetManager, which the rest of the window searches by ID.
        /// </summary>
        private void InitPaintSet()
        {
            // A second call would duplicate every entry, so any existing item means the combo box
            // has already been built.
            if (comboBoxPaintSet.Items.Count > 0) return;

            // RemovePaintFromUsingPaintSet recognises this entry by comparing the selected item's
            // text with this same resource string.
            m_UsingPaintSet.PaintSetName = caDiy3D.Properties.Resources.mainPaintComboItemID;
            m_UsingPaintSet.PaintSetID = USINGPAINT;
            comboBoxPaintSet.Items.Add(m_UsingPaintSet);
            comboBoxPaintSet.Items.Add(new Separator());

            _2xPaintManager paintSet = null;

            // Preset sets are read from the "Paint" folder under the software root. User sets come
            // from m_MyPaintSetFolderPath further down.
            string strPresetFolder = Path.Combine(_2xUtility.getSoftRootFolder(), "Paint");
            if (Directory.Exists(strPresetFolder))
            {
                string[] files = Directory.GetFiles(strPresetFolder, "*.cadiy_paint_list");
                for (int i = 0; i < files.Length; i++)
                {
                    paintSet = new _2xPaintManager();
                    string filepath = files[i];
                    files[i] = Path.GetFileName(files[i]);

                    _2xPaintManager oldPaintMng;
                    XmlSerializer serializer = new XmlSerializer(typeof(_2xPaintManager));
                    // Files are read as UTF-8 without a BOM, the same encoding SaveMyPaintSetFile
                    // writes.
                    var file = new StreamReader(filepath, new System.Text.UTF8Encoding(false));
                    try
                    {
                        oldPaintMng = (_2xPaintManager)serializer.Deserialize(file);
                    }
                    catch
                    {
                        // Any deserialization error skips only this file after a warning. The
                        // reader is closed before continue, because the Close call after the try
                        // block is not reached on this path.
                        string strmsg = "";
                        strmsg = string.Format(caDiy3D.Properties.Resources.MainWindowPainting_0013, filepath);
                        //塗装セットを読み込めませんでした。\nこの塗装セットは反映されません。\nFilePath:{0}
                        _ = CustomMessageBox.Show(this, strmsg,
                                                caDiy3D.Properties.Resources.mainmsgTtlConf,
                                                MessageBoxButton.OK, MessageBoxImage.Exclamation);

                        file.Close();
                        continue;
                    }
                    file.Close();

                    //日本語以外は
                    setPresetPaintSetLaguageSupport(ref oldPaintMng);

                    // Only the list, ID and name are carried over into a fresh manager. Any other
                    // deserialized fields are dropped.
                    paintSet.PaintList = oldPaintMng.PaintList;
                    paintSet.PaintSetID = oldPaintMng.PaintSetID;
                    paintSet.PaintSetName = oldPaintMng.PaintSetName;

                    // Each set goes both into the combo box, in the order Directory.GetFiles
                    // returns, and into m_PaintSetManager.
                    comboBoxPaintSet.Items.Add(paintSet);
                    m_PaintSetManager.AddPaintSet(paintSet);
                }
            }

            // User sets are loaded the same way as presets but get no language conversion, because
            // they keep the names the user typed.
            if (Directory.Exists(m_MyPaintSetFolderPath))
            {
                string[] files = Directory.GetFiles(m_MyPaintSetFolderPath, "*.cadiy_paint_list");
                for (int i = 0; i < files.Length; i++)
                {
                    paintSet = new _2xPaintManager();
                    string filepath = files[i];
                    files[i] = Path.GetFileName(files[i]);
                    _2xPaintManager oldPaintMng;
                    XmlSerializer serializer = new XmlSerializer(typeof(_2xPaintManager));
                    var file = new StreamReader(filepath, new System.Text.UTF8Encoding(false));
                    try
                    {
                        oldPaintMng = (_2xPaintManager)serializer.Deserialize(file);
                    }
                    catch
                    {
                        string strmsg = "";
                        strmsg = string.Format(caDiy3D.Properties.Resources.MainWindowPainting_0013, filepath); ;
                        CustomMessageBox.Show(this, strmsg,
                                                caDiy3D.Properties.Resources.mainmsgTtlConf,
                                                MessageBoxButton.OK, MessageBoxImage.Exclamation);

                        file.Close();
                        continue;
                    }
                    file.Close();

                    paintSet.PaintList = oldPaintMng.PaintList;
                    paintSet.PaintSetID = oldPaintMng.PaintSetID;
                    paintSet.PaintSetName = oldPaintMng.PaintSetName;

                    comboBoxPaintSet.Items.Add(paintSet);
                    m_PaintSetManager.AddPaintSet(paintSet);
                }
            }
            else
            {
                // When the user folder is missing, this creates the preset folder path.
                // SaveMyPaintSetFile creates the user folder itself when it first writes.
                Directory.CreateDirectory(strPresetFolder);
            }

            //塗装セットの追加
            comboBoxPaintSet.Items.Add(new Separator());
            // The trailing entry, with ID 501, is never added to m_PaintSetManager. Selecting it
            // (the last index) makes comboBoxPaintSet_SelectionChanged create a new set instead of
            // loading one.
            paintSet = new _2xPaintManager();
            paintSet.PaintSetName = caDiy3D.Properties.Resources.mainPaintInitPaintSetName;
            paintSet.PaintSetID = 501;
            comboBoxPaintSet.Items.Add(paintSet);

            // Changing SelectedIndex raises SelectionChanged, which loads index 2. With no sets
            // loaded, index 2 is the second separator, which the handler ignores.
            comboBoxPaintSet.SelectedIndex = 2;
            m_PaintSetIdx = comboBoxPaintSet.SelectedIndex;
        }

        /// <summary>
        /// Selecting the last entry runs the create-set dialog. Any other paint-set entry is loaded
        /// into the tree, and the edit buttons are enabled only for user sets, that is, IDs below
        /// MAX_PAINT_SET_ID.
        /// </summary>
        private void comboBoxPaintSet_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (comboBoxPaintSet.SelectedItem == null) return;
            //塗装セットの追加かどうか調査する
            if (comboBoxPaintSet.SelectedIndex == comboBoxPaintSet.Items.Count - 1)
            {
                // The tree and m_PaintManager are cleared before the dialog opens, so a cancelled
                // create still leaves them empty until index 2 is loaded again.
                treeView_Paint.Items.Clear();
                m_PaintManager.Clear();
                // A negative ID means the set limit is reached. No dialog opens and the selection
                // falls back to index 2.
                int newPaintSetID = m_PaintSetManager.GetNewPaintSetID();
                if (newPaintSetID < 0)
                {
                    //作成可能上限数を超えている為作成できません。\nすでにある塗装セットを削除するなど新規作成できるよう操作してください。\n(作成可能最大数:{0})
                    CustomMessageBox.Show(this, caDiy3D.Properties.Resources.mainPaintMaxPaintSetExceed,
                                                caDiy3D.Properties.Resources.mainmsgTtlConf,
                                                MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    comboBoxPaintSet.SelectedIndex = 2;
                    return;
                }
                // The suggested name is the default set name plus newPaintSetID + 1; ID 3, for
                // example, suggests the suffix "4".
                PaintSetCreateWindow paintSetDialog = new PaintSetCreateWindow(PaintSetWindowEditMode.CreatePaintSet, caDiy3D.Properties.Resources.mainPaintInitPaintSetName + (newPaintSetID + 1).ToString());
                paintSetDialog.Owner = this;
                paintSetDialog.Initialize();
                if (paintSetDialog.ShowDialog() == true)
                {
                    string filename = paintSetDialog.textBoxPaintSet.Text + ".cadiy_paint_list";
                    _2xPaintManager paintSet = new _2xPaintManager();
                    paintSet.PaintSetName = paintSetDialog.textBoxPaintSet.Text;
                    paintSet.PaintSetID = newPaintSetID;
                    paintSet.PaintList = new List<_2xPaintings>();
                    // Inserting at Count - 2 keeps the second separator and the new-set entry
                    // last. With 6 items, for example, the new set goes in at index 4.
                    comboBoxPaintSet.Items.Insert(comboBoxPaintSet.Items.Count - 2, paintSet);
                    // Setting SelectedItem runs this handler again with the new set, which loads
                    // its empty paint list.
                    comboBoxPaintSet.SelectedItem = paintSet;
                    m_PaintSetManager.AddPaintSet(paintSet);
                    m_PaintSetEdited = true;
                }
                else
                {
                    comboBoxPaintSet.SelectedIndex = 2;
                }
                return;
            }
            // Separators are not _2xPaintManager, so the cast yields null and the selection is
            // ignored.
            _2xPaintManager selectedPaintSet = comboBoxPaintSet.SelectedItem as _2xPaintManager;
            if (selectedPaintSet != null)
            {
                if (selectedPaintSet.PaintList == null) return;

                // m_PaintManager works on a copy built from the selected set, not on the set
                // object itself.
                m_PaintManager = new _2xPaintManager(selectedPaintSet);
                bool presetSet = false;
                // IDs at or above MAX_PAINT_SET_ID mark preset sets, which are read-only here.
                if (selectedPaintSet.PaintSetID >= _2xPaintSetManager.MAX_PAINT_SET_ID)
                {
                    presetSet = true;
                }
                LoadPaintsInformation(selectedPaintSet.PaintList, true);
                m_PaintSetIdx = comboBoxPaintSet.SelectedIndex;
                buttonPaintSetEdit.IsEnabled = !presetSet;
                buttonPaintSetDelete.IsEnabled = !presetSet;
                buttonPaintsAdd.IsEnabled = !presetSet;
                buttonPaintsAddItem.IsEnabled = !presetSet;
                buttonPaintsValueEdit.IsEnabled = !presetSet;
                buttonPaintsDel.IsEnabled = !presetSet;
                buttonPaintUp.IsEnabled = !presetSet;
                buttonPaintDown.IsEnabled = !presetSet;
                buttonPaintSetEdit.IsEnabled = !presetSet;
                tbButtonPaintListExport.IsEnabled = !presetSet;
                if (!presetSet) PaintListCheck_DeactivateButtons();
            }
        }

        /// <summary>
        /// Renames the selected set through m_PaintSetManager by ID, refreshes its combo entry, and
        /// renames the matching using-set copy.
        /// </summary>
        private void buttonPaintSetEdit_Click(object sender, RoutedEventArgs e)
        {
            _2xPaintManager selectedPaintSet = comboBoxPaintSet.SelectedItem as _2xPaintManager;
            if (selectedPaintSet == null) return;

            PaintSetCreateWindow paintSetDialog = new PaintSetCreateWindow(PaintSetWindowEditMode.EditPaintSet, selectedPaintSet.PaintSetName);
            paintSetDialog.Owner = this;
            paintSetDialog.Initialize();

            if (paintSetDialog.ShowDialog() == true)
            {
                string paintSetName = paintSetDialog.textBoxPaintSet.Text;
                m_PaintSetManager.ChangePaintSetName(selectedPaintSet.PaintSetID, paintSetName);

                int index = comboBoxPaintSet.SelectedIndex;
                // The same object is removed and inserted again at the same index so that the
                // combo box shows the new name; the selection is then restored.
                comboBoxPaintSet.Items.RemoveAt(index);
                comboBoxPaintSet.Items.Insert(index, selectedPaintSet);
                comboBoxPaintSet.SelectedIndex = index;
                ChangePaintSetNameFromUsingPaintSet(selectedPaintSet, paintSetName);
                m_PaintSetEdited = true;
            }
        }

        /// <summary>
        /// After confirmation, removes the set from the combo box and the manager. Every scene
        /// model painted with one of its paints is reset to unpainted, and that paint is dropped
        /// from m_UsingPaintSet when no visible model still uses it.
        /// </summary>
        private void buttonPaintSetDelete_Click(object sender, RoutedEventArgs e)
        {
            _2xPaintManager selectedPaintSet = comboBoxPaintSet.SelectedItem as _2xPaintManager;
            if (selectedPaintSet == null) return;
            //選択した「塗装セット」の設定は削除されます。 削除してよろしいでしょうか？
            if (CustomMessageBox.Show(this, caDiy3D.Properties.Resources.mainPaintbuttonPaintSetDeleteCnfMsg,
                                    caDiy3D.Properties.Resources.mainmsgTtlConf,
                                    MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                return;
            int index = comboBoxPaintSet.SelectedIndex;
            comboBoxPaintSet.Items.RemoveAt(index);
            // Selecting index - 1 moves to the previous entry. When the deleted set was at index
            // 2, this lands on the separator, which the selection handler ignores.
            comboBoxPaintSet.SelectedIndex = index - 1;
            m_PaintSetManager.DeletePaintSet(selectedPaintSet.PaintSetID);
            //削除される塗装セットの塗装がシーンモデルに利用されていれば、その色を破棄する。
            foreach (_2xPaintings paint in selectedPaintSet.PaintList)
            {
                foreach (_2xObject model in m_SceneModels)
                {
                    if (model.PaintID == paint.PaintID)
                    {
                        // PaintID -1 marks a model as unpainted. The colour and specular are
                        // cleared, and the texture goes back to the model's own texture.
                        model.PaintID = -1;
                        model.PaintDiffuse = new OpenTK.Graphics.Color4();
                        model.PaintSpecular = 0.0f;
                        model.Selected = false;
                        model.TextureID = model.ObjectTextureID;
                        // Picture models also get a white background, and TextureChange is set so
                        // their texture is rebuilt.
                        if (model.ModelType == ModelType.eModelTypePicture)
                        {
                            _2xPicture picture = (_2xPicture)model;
                            picture.BackColor = System.Drawing.Color.FromArgb(255, 255, 255, 255);
                            picture.TextureChange = true;
                        }

                        // The model's PaintID is already -1 at this point, so SearchUsingPaintID
                        // no longer counts this model as a user of the paint.
                        RemovePaintFromUsingPaintSet(paint.PaintID);
                    }
                }
            }
            m_PaintSetEdited = true;
        }


        /// <summary>
        /// Counts a model as using the paint only if its layer is unlocked and visible and the
        /// model itself is not hidden. Models on locked or hidden layers never keep a paint in use.
        /// </summary>
        private bool SearchUsingPaintID(int paintid)
        {

            foreach (_2xObject obj in m_SceneModels)
            {
                if (CheckLockedLayer(obj.Layer) == false && CheckVisibleLayer(obj.Layer) == true)
                {
                    if (obj.Hide == false)
                    {
                        if (obj.PaintID == paintid) return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the paint from m_UsingPaintSet only when no counted scene model still uses it.
        /// If the using set is the one shown, its tree node is removed as well.
        /// </summary>
        private void RemovePaintFromUsingPaintSet(int paintid)
        {
            //使われていない？
            if (!SearchUsingPaintID(paintid))
            {
                _2xPaintings paint = m_UsingPaintSet.SearchPaintOnPaintid(paintid);
                if (paint != null)
                {
                    m_UsingPaintSet.RemovePaint(paint);
                    //表示塗装セットに塗装が登録されているかわからないのでループさす
                    if (comboBoxPaintSet.SelectedItem.ToString() == caDiy3D.Properties.Resources.mainPaintComboItemID)
                    {
                        foreach (TreeViewItem item in treeView_Paint.Items)
                        {
                            _2xPaintings chkpaint = (_2xPaintings)item.Tag;
                            if (paint.PaintID == chkpaint.PaintID)
                            {
                                treeView_Paint.Items.Remove(item);
                                // Returning straight after Remove stops the enumeration of
                                // treeView_Paint.Items once the collection has changed.
                                return;
                            }
                        }
                    }

                }
            }

        }

        /// <summary>
        /// Copies the editable fields of chgdata onto the using-set copy with that ID. The name has
        /// its underscores doubled and the current set name appended, so "Red_1" in set "Mine"
        /// becomes "Red__1(Mine)".
        /// </summary>
        private void ChangePaintFromUsingPaintSet(int paintid, _2xPaintings chgdata)
        {
            _2xPaintings paint = m_UsingPaintSet.SearchPaintOnPaintid(paintid);
            if (paint != null)
            {
                paint.PaintName = chgdata.PaintName.Replace("_", "__") + "(" + comboBoxPaintSet.SelectedItem.ToString() + ")";
                paint.PaintColor = chgdata.PaintColor;
                paint.Specular = chgdata.Specular;
                paint.PaintMaker = chgdata.PaintMaker;
                paint.PaintBrand = chgdata.PaintBrand;
                paint.PaintURL = chgdata.PaintURL;
                paint.PaintImage = chgdata.PaintImage;
                paint.PaintInfo = chgdata.PaintInfo;
                paint.PaintTextureID = chgdata.PaintTextureID;
            }
        }

        //塗装セットの場合のみ
        private void ChangePaintSetNameFromUsingPaintSet(_2xPaintManager paintSet, string paintSetName)
        {

            // Stops at the first using paint whose ID exists in paintSet, so each call renames a
            // single entry.
            foreach (_2xPaintings paint in m_UsingPaintSet.PaintList)
            {
                _2xPaintings idPaint = paintSet.SearchPaintOnPaintid(paint.PaintID);
                if (idPaint != null)
                {
                    // The name is rebuilt from the set's paint name. For example, "Blue" in a set
                    // now called "Shelf" becomes "Blue(Shelf)".
                    paint.PaintName = idPaint.PaintName.Replace("_", "__") + "(" + paintSet.PaintSetName + ")";
                    break;
                }
            }
        }

        /// <summary>
        /// Copies only Details onto the using-set paint with the given ID; unknown IDs change
        /// nothing.
        /// </summary>
        private void ChangeUsingPaintSetDeteils(int paintid, _2xPaintings chgdata)
        {
            _2xPaintings paint = m_UsingPaintSet.SearchPaintOnPaintid(paintid);
            if (paint != null)
            {
                paint.Details = chgdata.Details;

            }

        }

        private void tbButtonPaintSetSave_Click(object sender, RoutedEventArgs e)
        {
            UpdateMyPaintSetFiles();
        }

        /// <summary>
        /// Deletes every file in the user folder and writes one file per user set, so files of
        /// deleted sets do not survive. It then reports the save and clears m_PaintSetEdited.
        /// </summary>
        private void UpdateMyPaintSetFiles()
        {
            //ディレクトリに入っているファイルを削除します。
            if (Directory.Exists(m_MyPaintSetFolderPath))
            {
                DirectoryInfo di = new DirectoryInfo(m_MyPaintSetFolderPath);
                foreach (FileInfo f in di.GetFiles())
                {
                    f.Delete();
                }
            }

            //再生成します。
            foreach (var paintSet in m_PaintSetManager.PaintSetList)
            {
                // Preset sets are never written to the user folder.
                if (paintSet.PaintSetID >= _2xPaintSetManager.MAX_PAINT_SET_ID) continue;
                SaveMyPaintSetFile(paintSet);
            }
            //編集を保存しました
            string strmsg = caDiy3D.Properties.Resources.mainPaintSetSaveMsg;
            CustomMessageBox.Show(this, strmsg,
                        caDiy3D.Properties.Resources.mainmsgTtlConf,
                        MessageBoxButton.OK, MessageBoxImage.Asterisk);
            m_PaintSetEdited = false;
        }

        /// <summary>
        /// Writes one set to the user folder, named by its ID padded to two digits: ID 7 gives
        /// "07.cadiy_paint_list" and ID 123 gives "123.cadiy_paint_list". An existing file is
        /// overwritten.
        /// </summary>
        private bool SaveMyPaintSetFile(_2xPaintManager paintset)
        {

            if (!Directory.Exists(m_MyPaintSetFolderPath))
            {
                Directory.CreateDirectory(m_MyPaintSetFolderPath);
            }
            string no = String.Format("{0:00}", paintset.PaintSetID);
            string savename = m_MyPaintSetFolderPath + "\\" + no + ".cadiy_paint_list";
            var xs = new XmlSerializerNamespaces();

            // 空のネームスペースを追加
            xs.Add(string.Empty, string.Empty);

            XmlSerializer serializer = new XmlSerializer(typeof(_2xPaintManager));
            using (var file = new StreamWriter(savename, false, new System.Text.UTF8Encoding(false)))
            {
                serializer.Serialize(file, paintset, xs);
            }
            return true;
        }

        /// <summary>
        /// Returns true when there is nothing to save or the user chooses No or Yes, with Yes
        /// saving first. Returns false only for Cancel, which tells the caller to stop closing.
        /// </summary>
        private bool CheckPaintSetSaved()
        {
            if (!m_PaintSetEdited) return true;
            string strmsg;

            //塗装セットの編集が保存されていませんが、終了しますか？
            strmsg = caDiy3D.Properties.Resources.mainPaintSetSaveCnfMsg;
            //キャンセル',いいえ',はい
            MessageBoxResult res = CustomMessageBox.Show(this, strmsg,
                                    caDiy3D.Properties.Resources.mainmsgTtlConf,
                                    caDiy3D.Properties.Resources.mainSaveCnfBtnCancel,
                                    caDiy3D.Properties.Resources.mainSaveCnfBtnNo,
                                    caDiy3D.Properties.Resources.mainSaveCnfBtnYes
                                    );
            if (res == MessageBoxResult.Cancel)
            {
                return false;
            }
            else if (res == MessageBoxResult.Yes)
            {
                UpdateMyPaintSetFiles();
                // Setting Cursor to null restores the window's default cursor after saving.
                Cursor = null;
            }
            return true;
        }

        /// <summary>
        /// For each paint in m_UsingPaintSet, strips a trailing "(set)" suffix and looks its ID up
        /// in every known set. A match with the same base name and colour is kept. Otherwise the
        /// paint gets a fresh ID, and the models that used the old ID are moved to the new one.
        /// </summary>
        private void CompPaintData(List<_2xObject> models)
        {
            // With an empty using set, there is nothing to compare.
            if (m_UsingPaintSet.PaintList.Count == 0) return;

            foreach (var usingPaint in m_UsingPaintSet.PaintList)
            {
                bool find = false;
                string paintname = usingPaint.PaintName;
                // The name is cut at the last '(' and trimmed, so "Red (Preset A)" and "Red(Preset
                // A)" both become "Red". Names without '(' are compared as they are.
                if (paintname.IndexOf('(') > -1)
                {
                    paintname = paintname.Substring(0, paintname.LastIndexOf('('));
                    paintname = paintname.TrimEnd();
                }

                foreach (var paintSet in m_PaintSetManager.PaintSetList)
                {
                    foreach (var paint in paintSet.PaintList)
                    {
                        if (usingPaint.PaintID == paint.PaintID)
                        {
                            find = true;
                            if (paintname == paint.PaintName && usingPaint.PaintColor == paint.PaintColor)
                            {
                                break;
                            }

                            // Here paint.PaintID equals the using paint's old ID, so the models'
                            // loop below moves every model from the old ID to the new one.
                            usingPaint.PaintID = m_UsingPaintSet.GenaratePaintID();
                            //モデルの塗装IDを変える
                            foreach (var obj in models)
                            {
                                if (obj.PaintID == paint.PaintID)
                                {
                                    obj.PaintID = usingPaint.PaintID;
                                }
                            }

                            break;
                        }
                    }

                    // Only the first set that contains the ID is considered.
                    if (find)
                    {
                        break;
                    }
                }

                // An ID found in no set also gets a fresh ID, so a loaded paint never keeps an ID
                // that might clash with an unrelated set paint.
                if (!find)
                {
                    int newid = m_UsingPaintSet.GenaratePaintID();
                    foreach (var obj in models)
                    {
                        if (obj.PaintID == usingPaint.PaintID)
                        {
                            obj.PaintID = newid;
                        }
                    }
                    usingPaint.PaintID = newid;
                }
            }
        }

        /// <summary>
        /// Single-paint form of the check above, returning the same object. When no sets are
        /// loaded, the paint keeps its ID. Otherwise it keeps its ID only if some set paint has the
        /// same ID, the same base name and the same colour; in every other case it gets a fresh ID.
        /// </summary>
        private _2xPaintings CompPaintData(_2xPaintings loadpaint)
        {
            if (m_PaintSetManager.PaintSetList.Count > 0)
            {
                string paintname = loadpaint.PaintName;
                if (paintname.IndexOf('(') > -1)
                {
                    paintname = paintname.Substring(0, paintname.LastIndexOf('('));
                    paintname = paintname.TrimEnd();
                }

                foreach (var paintSet in m_PaintSetManager.PaintSetList)
                {
                    foreach (var paint in paintSet.PaintList)
                    {
                        if (loadpaint.PaintID == paint.PaintID)
                        {
                            if (paintname != paint.PaintName || loadpaint.PaintColor != paint.PaintColor)
                            {
                                loadpaint.PaintID = m_UsingPaintSet.GenaratePaintID();
                            }
                            return loadpaint;
                        }
                    }
                }
                loadpaint.PaintID = m_UsingPaintSet.GenaratePaintID();
            }
            return loadpaint;
        }

        /// <summary>
        /// Keeps m_UsingPaintSet in step after models change. On deletion, paints below ID 50000
        /// that none of the given models use are passed to RemovePaintFromUsingPaintSet, which
        /// still checks the whole scene. On addition, each painted model's set paint is copied in
        /// once, with its set name appended.
        /// </summary>
        private void UpdateUsingPaintList(List<_2xObject> models, bool isAdded, bool isDeleted)
        {
            // An empty combo box means InitPaintSet has not run yet, so there is no using set to
            // update.
            if (comboBoxPaintSet.Items.Count <= 0)
                return;

            if (isDeleted)
            {
                // The loop runs over a snapshot because RemovePaintFromUsingPaintSet removes
                // entries from the live list.
                foreach (_2xPaintings paint in new List<_2xPaintings>(m_UsingPaintSet.PaintList))
                {
                    // Only IDs below 50000 are candidates for removal in this pass.
                    if (paint.PaintID < 50000)
                    {
                        bool isDeleted_Paint = false;
                        foreach (_2xObject model in models)
                        {
                            if (paint.PaintID == model.PaintID) { isDeleted_Paint = true; break; }
                        }

                        if (isDeleted_Paint) continue;
                        RemovePaintFromUsingPaintSet(paint.PaintID);
                    }
                }
            }

            if (isAdded)
            {
                foreach (_2xObject model in models)
                {
                    if (model.PaintID >= 0)
                    {
                        bool isAdded_Paint = false;

                        foreach (_2xPaintManager paintSet in m_PaintSetManager.PaintSetList)
                        {
                            foreach (var paint in paintSet.PaintList)
                            {
                                // A paint already in m_UsingPaintSet is not added again, so adding
                                // several models with the same paint yields one entry.
                                if (model.PaintID == paint.PaintID && m_UsingPaintSet.SearchPaintOnPaintid(paint.PaintID) == null)
                                {
                                    _2xPaintings copiedPaint = new _2xPaintings(paint);
                                    copiedPaint.PaintName += " (" + paintSet.ToString() + ")";
                                    m_UsingPaintSet.AddPaint(copiedPaint);
                                    // A tree node is added only while the using set (index 0) is
                                    // the one shown.
                                    if (comboBoxPaintSet.SelectedIndex == 0) TreeView_AddPaintNode(copiedPaint);
                                    isAdded_Paint = true;
                                    break;
                                }
                            }

                            if (isAdded_Paint) break;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// For cultures other than Japanese, replaces the names of a preset set and of its paints
        /// with translated ones from CsvDealingLanguage. The manager is changed in place, and user
        /// sets (IDs below MAX_PAINT_SET_ID) are left as they are.
        /// </summary>
        private void setPresetPaintSetLaguageSupport(ref _2xPaintManager paintManager)
        {
            // 日本語の場合は翻訳の必要なし
            if (((App)Application.Current).curCulture.Equals(CultureResources.JapanCulture))
            {
                return;
            }
            if (paintManager == null)
            {
                return;
            }
            if (paintManager.PaintSetID < _2xPaintSetManager.MAX_PAINT_SET_ID) //プリセットは>=100
            {
                return;
            }
            paintManager.PaintSetName = CsvDealingLanguage.GetPresetPaintSetName(paintManager.PaintSetName);

            // 塗装無し
            if (paintManager.PaintList == null || paintManager.PaintList.Count == 0)
            {
                return;
            }
            foreach (var paint in paintManager.PaintList)
            {
                paint.PaintName = CsvDealingLanguage.GetPresetPaintName(paint.PaintName);

                // 塗装セットID 100代は塗装情報に品番を入れていない為
                if (paintManager.PaintSetID >= 101)
                {
                    // PaintInfo is overwritten with the translated name only from ID 101 up; a set
                    // with ID 100 keeps its PaintInfo.
                    paint.PaintInfo = paint.PaintName;
                }
            }
        }
    }
}
