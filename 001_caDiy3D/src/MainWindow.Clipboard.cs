/*
 * Copies and pastes scene parts through the clipboard and pastes clipboard images as pictures.
 * GetPasteDataFormat picks which paste applies, trying parts XML, then a bitmap, then an image
 * file. Copy serializes the selected parts to XML under a private format. Pasting parts
 * deserializes them, prepares each one as on file load, gives new group, set and unique ids, and
 * selects them. Each paste that adds something ends in FinishPaste, which refreshes paint lists,
 * selection and the view and pushes one undo entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;

namespace caDiy3D
{
    public partial class MainWindow : MahApps.Metro.Controls.MetroWindow
    {
        #region Win32
        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr hwnd);
        [DllImport("user32.dll")]
        private static extern IntPtr GetWindowDC(IntPtr hwnd);
        [DllImport("user32.dll")]
        private static extern int GetWindowRect(IntPtr hwnd, ref RECT lpRect);
        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();
        #endregion

        #region クリップボード
        // 部品をクリップボードに置くときの形式（_2xClipboard の XML）
        private const string CLIPBOARD_MODEL_FORMAT = "caDiy3D._2xClipboard";

        /// <summary>
        /// Compared with the lower-cased extension, so ".PNG" also matches.
        /// </summary>
        private static readonly string[] PASTE_IMAGE_EXTENSIONS = { ".bmp", ".jpg", ".jpeg", ".png", ".gif" };

        /// <summary>
        /// クリップボードの中身のうち貼り付けられる形式。タブレットモードでは貼り付けない。
        /// </summary>
        private PasteDataFormat GetPasteDataFormat()
        {
            if (m_IsTabletMode)
            {
                return PasteDataFormat.e_pdfOther;
            }
            try
            {
                // Checked in this order, so parts XML wins over an image that is also on the
                // clipboard.
                if (Clipboard.ContainsData(CLIPBOARD_MODEL_FORMAT))
                {
                    return PasteDataFormat.e_pdfModel;
                }
                if (Clipboard.ContainsImage())
                {
                    return PasteDataFormat.e_pdfBitmap;
                }
                if (GetClipboardImageFile() != null)
                {
                    return PasteDataFormat.e_pdfFile;
                }
            }
            catch (COMException)
            {
                // 他のアプリがクリップボードを開いている
            }
            // Also the result when nothing usable is found or the clipboard could not be read.
            return PasteDataFormat.e_pdfOther;
        }

        // クリップボードのファイルのうち最初の画像ファイル。無ければ null
        private static string GetClipboardImageFile()
        {
            if (!Clipboard.ContainsFileDropList())
            {
                return null;
            }
            foreach (string file in Clipboard.GetFileDropList())
            {
                // Returns the first file that has a listed extension and exists; e.g. a missing
                // a.png followed by an existing b.jpg gives b.jpg.
                if (Array.IndexOf(PASTE_IMAGE_EXTENSIONS, Path.GetExtension(file).ToLowerInvariant()) >= 0 && File.Exists(file))
                {
                    return file;
                }
            }
            return null;
        }

        /// <summary>
        /// 選択中の部品をクリップボードに置く
        /// </summary>
        private void EditClipboardCopy()
        {
            if (m_SelectedModels.Count == 0)
            {
                return;
            }
            _2xClipboard clip = new _2xClipboard();
            // The version and this window's handle, stored as text, travel with the parts.
            clip.Version = CADIY_FILE_VERSION;
            clip.Handle = new WindowInteropHelper(this).Handle.ToString();
            // 寸法の文字の部品はクリップボードの形式に無いので入れない
            clip.listObject.AddRange(m_SelectedModels.FindAll(model => !(model is _2xDimensionText)));
            try
            {
                using (StringWriter writer = new StringWriter())
                {
                    // The XML text is what goes on the clipboard, and EditPasteModel reads it back
                    // with the same serializer.
                    new XmlSerializer(typeof(_2xClipboard)).Serialize(writer, clip);
                    Clipboard.SetData(CLIPBOARD_MODEL_FORMAT, writer.ToString());
                }
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is COMException)
            {
                // Serialization or clipboard failures are logged and the copy ends there.
                Log.GetInstance().WriteException(ex);
            }
        }

        /// <summary>
        /// クリップボードの部品を今のフォルダに貼り付け、選択する
        /// </summary>
        private void EditPasteModel()
        {
            _2xClipboard clip;
            try
            {
                string xml = Clipboard.GetData(CLIPBOARD_MODEL_FORMAT) as string;
                // Null covers both a missing format and data that is not a string.
                if (string.IsNullOrEmpty(xml))
                {
                    return;
                }
                using (StringReader reader = new StringReader(xml))
                {
                    clip = (_2xClipboard)new XmlSerializer(typeof(_2xClipboard)).Deserialize(reader);
                }
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is COMException)
            {
                // Bad XML or a busy clipboard is logged and the scene is left untouched, since the
                // selection is cleared only after this point.
                Log.GetInstance().WriteException(ex);
                return;
            }

            // The existing selection is cleared first so only the pasted parts end up selected.
            foreach (_2xObject model in m_SceneModels)
            {
                model.Selected = false;
            }
            m_SelectedModels.Clear();

            // 貼り付けたグループは既存のどのグループとも別の番号にする
            int groupId = 0;
            // New group numbers count up from the scene's highest; e.g. scene max 5 with pasted
            // groups met as 2 then 7 gives 6 and 7.
            foreach (_2xObject model in m_SceneModels)
            {
                groupId = Math.Max(groupId, model.GroupID);
            }
            Dictionary<int, int> groupMap = new Dictionary<int, int>();
            int layer = NowLayerID();
            foreach (_2xObject obj in clip.listObject)
            {
                // A part whose mesh cannot be generated is dropped without a message.
                if (!PrepareLoadedModel(obj))
                {
                    continue;
                }
                // Zero means ungrouped and is kept; pasted parts that shared an old group number
                // share the same new one.
                if (obj.GroupID > 0)
                {
                    if (!groupMap.ContainsKey(obj.GroupID))
                    {
                        groupMap[obj.GroupID] = ++groupId;
                    }
                    obj.GroupID = groupMap[obj.GroupID];
                }
                // Each pasted part goes into the current folder with a fresh unique id, shown and
                // selected.
                obj.Layer = layer;
                obj.UniqueID = GetObjectUniqueID();
                obj.Hide = false;
                obj.Selected = true;
                MakePartsName(obj);
                updatePasteModelPaintColor(obj);
                m_SceneModels.Add(obj);
                m_SelectedModels.Add(obj);
            }
            // If every part was dropped nothing changed, so no effect or undo entry is made.
            if (m_SelectedModels.Count == 0)
            {
                return;
            }
            // 貼り付けたセットは元のセットと別の番号にする（フォルダの複写と同じ）
            foreach (var group in m_SelectedModels.GroupBy(x => new { x.CommentText, x.SameSetID }).Where(x => x.Count() > 1 && x.Key.SameSetID != 0).ToList())
            {
                m_ObjectSameSetID++;
                foreach (_2xObject model in group)
                {
                    model.SameSetID = GetObjectSameSetID();
                }
            }
            // Advanced once more after the loop, even when no set was renumbered.
            m_ObjectSameSetID++;
            FinishPaste();
        }

        // 読み込んだ部品を表示できる状態にする（シーンファイルを開くときと同じ）。使えない部品は false
        private bool PrepareLoadedModel(_2xObject obj)
        {
            // Polygons need a mesh from m_MeshModelMng; dimension, protractor, comment, screw and
            // picture parts need the drawing DC and their text rebuilt.
            switch (obj.ModelType)
            {
                case ModelType.eModelTypePolygon:
                    _2xPolygon poly = obj as _2xPolygon;
                    poly.ListPolygon = m_MeshModelMng.GenerateModel(poly.ModelName);
                    // A negative list id means no mesh was made.
                    if (poly.ListPolygon < 0)
                    {
                        return false;
                    }
                    MeshInfoItem meshinfoitem = m_MeshModelMng.GetItem(poly.ListPolygon);
                    poly.DivEdge = meshinfoitem.MeshDiv;
                    poly.ListLine = meshinfoitem.EdgeListID;
                    if (meshinfoitem.SnapVertex != null)
                    {
                        poly.AddSnapVertex(meshinfoitem.SnapVertex);
                    }
                    // Called even when SnapVertex is null; only AddSnapVertex is skipped then.
                    poly.SetPolygonVertex(meshinfoitem.AABBVertex, meshinfoitem.SnapVertex);
                    break;
                case ModelType.eModelTypeDimension:
                case ModelType.eModelTypeProtractor:
                case ModelType.eModelTypeComment:
                case ModelType.eModelTypeScrew:
                case ModelType.eModelTypePicture:
                    // Only parts with a guidance URL get the shared hyperlink object.
                    if (obj is _2xComment comment && comment.HasGuidanceURL)
                    {
                        comment.HyperLink = m_HyperLink;
                    }
                    if (obj is _2xPicture picture && picture.HasGuidanceURL)
                    {
                        picture.HyperLink = m_HyperLink;
                    }
                    obj.SetHDC(m_ControlDC);
                    obj.ResetText();
                    break;
            }
            // Run for every usable part: bounding box, surface area and weight and price are
            // recomputed.
            obj.SetOBB();
            obj.SetSurfaceArea_AABB(true, true);
            obj.SetWeightPrice();
            return true;
        }

        /// <summary>
        /// クリップボードの画像を写真として貼り付ける
        /// </summary>
        private void EditPastePictureFromBitmap()
        {
            BitmapSource source = Clipboard.GetImage();
            if (source == null)
            {
                return;
            }
            // Re-encoded as PNG and passed as Base64 with an empty path, so the picture carries
            // its image data itself.
            PngBitmapEncoder encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(source));
            using (MemoryStream ms = new MemoryStream())
            {
                encoder.Save(ms);
                PastePicture("", Convert.ToBase64String(ms.ToArray()));
            }
        }

        /// <summary>
        /// クリップボードの画像ファイルを写真として貼り付ける
        /// </summary>
        private void EditPastePictureFromFile()
        {
            string file = GetClipboardImageFile();
            if (file != null)
            {
                // Here the path is given and the Base64 data is left empty.
                PastePicture(file, "");
            }
        }

        private void PastePicture(string path, string base64)
        {
            // 制限モードでは写真の追加ツールと同じく写真を足さない
            if (m_LimitMode)
            {
                return;
            }
            _2xPicture picture = AddPictureObject();
            picture.ImageMode = true;
            picture.ImagePath = path;
            picture.ImageBase64 = base64;
            // The texture is created only after both image fields are set.
            picture.CreateTextTexture();
            if (picture.AspectRatioFixed)
            {
                picture.SetLength(picture.Size.X, 0);
            }
            FinishPaste();
        }

        /// <summary>
        /// Shared ending of every paste that adds something: paint list, selection display, redraw,
        /// paste effect, then one undo entry.
        /// </summary>
        private void FinishPaste()
        {
            UpdateUsingPaintList(m_SceneModels, true, false);
            SelectModelsChanged();
            RenderScene();
            ExecuteEffect(BalloonType.typePaste);
            UndoPushExecute();
        }
        #endregion
    }
}
