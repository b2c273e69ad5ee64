/*
 * Exports the current scene as a still image, a turntable animated GIF, binary STL, DXF 3DFACE
 * entities, an STL file copied to a connected portable device, or Base64 STL handed to
 * MrFileExportWindow. The caller sets the public properties and calls ExportInitialize, which
 * fills the size and device lists, before the buttons are used. All 3-D outputs share
 * GetTriangles, which gathers triangles of visible material models, and every image comes from
 * RenderImage drawing off screen through the GL control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using OpenTK;
using OpenTK.Graphics;

namespace caDiy3D
{
    /// <summary>
    /// 出力(画像・回転アニメGIF・STL・DXF・スマートフォンへのAR用転送・MR)
    /// 3-Dの出力は表示中の材料モデルの三角形(mm、Z軸が上)。
    /// </summary>
    public partial class ExportWindow
    {
        /// <summary>ARアプリが読むフォルダ(端末内)</summary>
        private const string AR_DEVICE_FOLDER = "caDIY3D";
        /// <summary>
        /// Widths for the GIF size combo box, by index; the height follows the GL control's aspect
        /// ratio.
        /// </summary>
        private static readonly int[] GifSizes = { 320, 480, 640 };
        /// <summary>1コマの表示時間(1/100秒)</summary>
        private static readonly int[] GifDelays = { 5, 10, 20 };
        /// <summary>
        /// 36 frames of 10° each make one full turn; at the middle delay of 10 hundredths of a
        /// second, one turn lasts 3.6 s.
        /// </summary>
        private const int GIF_FRAME_COUNT = 36;

        private readonly MainWindow m_MainWindow;
        /// <summary>
        /// Filled in ExportInitialize; each device is connected only while its model name is read
        /// and while a transfer runs.
        /// </summary>
        private PortableDeviceCollection m_Devices;

        public string SceneName { get; set; }
        public List<_2xObject> SceneModels { get; set; }
        public _2xMeshModel MeshModelMng { get; set; }
        /// <summary>System.Drawing.Size なら画像出力の大きさの候補に加える</summary>
        public object PrintSize { get; set; }
        public GLControl GLControl { get; set; }
        public List<_2xObject> AddPreModel { get; set; }
        public _2xSettings Settings { get; set; }
        public bool CaptureWindowVisibled { get; set; }
        public _2xCamera Camera { get; set; }

        public ExportWindow()
        {
            InitializeComponent();
        }

        public ExportWindow(MainWindow mainWindow) : this()
        {
            m_MainWindow = mainWindow;
        }

        public void ExportInitialize()
        {
            List<System.Drawing.Size> sizes = new List<System.Drawing.Size>();
            // Offers the GL control size at 1, 2 and 4 times, for example 800 × 600, 1600 × 1200
            // and 3200 × 2400.
            for (int scale = 1; scale <= 4; scale *= 2)
            {
                sizes.Add(new System.Drawing.Size(GLControl.Width * scale, GLControl.Height * scale));
            }
            // A print size that equals one of these is not added twice.
            if (PrintSize is System.Drawing.Size && !sizes.Contains((System.Drawing.Size)PrintSize))
            {
                sizes.Add((System.Drawing.Size)PrintSize);
            }
            comboImageSize.ItemsSource = sizes.Select(s => s.Width + " x " + s.Height).ToList();
            // The Tag keeps the Size list in the same order as the text items, so the selected
            // index picks the size to render.
            comboImageSize.Tag = sizes;
            comboImageSize.SelectedIndex = 0;
            comboGifSize.SelectedIndex = 1;
            comboGifSpeed.SelectedIndex = 1;
            // An empty scene name falls back to a fixed default file name; otherwise the extension
            // is dropped.
            textBoxARFileName.Text = string.IsNullOrEmpty(SceneName) ? "caDIY3D" : Path.GetFileNameWithoutExtension(SceneName);

            m_Devices = new PortableDeviceCollection();
            m_Devices.Refresh();
            var items = new List<KeyValuePair<PortableDevice, string>>();
            foreach (PortableDevice device in m_Devices)
            {
                try
                {
                    device.Connect();
                    items.Add(new KeyValuePair<PortableDevice, string>(device, device.GetModelName()));
                    device.Disconnect();
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    // 接続を許可していない端末は選べない
                    Log.GetInstance().WriteException(ex);
                }
            }
            // When no device could be read, a single placeholder item with a null device is shown,
            // which buttonTransferAR_Click rejects with a message.
            if (items.Count == 0)
            {
                items.Add(new KeyValuePair<PortableDevice, string>(null, Properties.Resources.ArFileExportcboItemNoConnectedDevices));
            }
            comboDevices.ItemsSource = items;
            comboDevices.SelectedIndex = 0;
        }

        private string AskSavePath(string filter, string ext)
        {
            var dlg = new Microsoft.Win32.SaveFileDialog
            {
                Filter = filter,
                DefaultExt = ext,
                FileName = string.IsNullOrEmpty(SceneName) ? "caDIY3D" : Path.GetFileNameWithoutExtension(SceneName),
                InitialDirectory = _2xUtility.GetSoftExportDataFolder()
            };
            // Returns null when the dialog is cancelled, and every caller stops then.
            return (dlg.ShowDialog(this) == true) ? dlg.FileName : null;
        }

        /// <summary>主画面のフォルダ一覧で表示中のフォルダのモデルか</summary>
        private bool IsModelVisible(_2xObject model)
        {
            return m_MainWindow.CheckVisibleLayer(model.Layer);
        }

        private Bitmap RenderImage(int width, int height, _2xCamera camera)
        {
            Bitmap bmp = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            // The background is dark grey when Settings.IsDark is set and white otherwise,
            // including when Settings is null.
            System.Drawing.Color back = (Settings != null && Settings.IsDark) ? System.Drawing.Color.FromArgb(255, 48, 48, 48) : System.Drawing.Color.White;
            _2xOffScreen.Render(GLControl, SceneModels, camera, bmp, IsModelVisible, m => default(Color4), back);
            return bmp;
        }

        private void ShowResult(bool ok, Exception ex = null)
        {
            if (ex != null)
            {
                Log.GetInstance().WriteException(ex);
            }
            // The failure text gets the exception message on a new line when there is one.
            CustomMessageBox.Show(this, ok ? Properties.Resources.ArFileExportSuccessExport : Properties.Resources.ArFileExportFailedExport + (ex != null ? Environment.NewLine + ex.Message : ""),
                Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, ok ? MessageBoxImage.Information : MessageBoxImage.Error);
        }

        private void buttonSaveImage_Click(object sender, RoutedEventArgs e)
        {
            string path = AskSavePath("PNG (*.png)|*.png|JPEG (*.jpg)|*.jpg|BMP (*.bmp)|*.bmp", ".png");
            if (path == null) return;
            System.Drawing.Size size = ((List<System.Drawing.Size>)comboImageSize.Tag)[comboImageSize.SelectedIndex];
            try
            {
                using (Bitmap bmp = RenderImage(size.Width, size.Height, Camera))
                {
                    string ext = Path.GetExtension(path).ToLowerInvariant();
                    // The format follows the chosen extension; anything other than .jpg or .bmp is
                    // saved as PNG.
                    bmp.Save(path, ext == ".jpg" ? ImageFormat.Jpeg : ext == ".bmp" ? ImageFormat.Bmp : ImageFormat.Png);
                }
                ShowResult(true);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is System.Runtime.InteropServices.ExternalException)
            {
                ShowResult(false, ex);
            }
        }

        /// <summary>
        /// 視点を一周させたアニメGIF(繰り返し再生)
        /// </summary>
        private void buttonSaveGif_Click(object sender, RoutedEventArgs e)
        {
            string path = AskSavePath("GIF (*.gif)|*.gif", ".gif");
            if (path == null) return;
            int width = GifSizes[comboGifSize.SelectedIndex];
            // Example: width 480 with an 800 × 600 GL control gives 480 × 600 / 800 = 360. The Max
            // calls stop a zero-sized control from dividing by zero or giving a zero height.
            int height = Math.Max(1, width * GLControl.Height / Math.Max(1, GLControl.Width));
            try
            {
                List<byte[]> frames = new List<byte[]>();
                // Frames rotate a separate camera built from Camera, adding 360 / 36 = 10° to
                // theta per frame, and Position() is called after each step.
                _2xCamera cam = new _2xCamera(Camera);
                for (int i = 0; i < GIF_FRAME_COUNT; i++)
                {
                    using (Bitmap bmp = RenderImage(width, height, cam))
                    using (MemoryStream ms = new MemoryStream())
                    {
                        // Each frame is encoded on its own as a complete GIF file, which
                        // JoinGifFrames then takes apart.
                        bmp.Save(ms, ImageFormat.Gif);
                        frames.Add(ms.ToArray());
                    }
                    cam.theta += 360.0 / GIF_FRAME_COUNT;
                    cam.Position();
                }
                File.WriteAllBytes(path, JoinGifFrames(frames, width, height, GifDelays[comboGifSpeed.SelectedIndex]));
                ShowResult(true);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is System.Runtime.InteropServices.ExternalException)
            {
                ShowResult(false, ex);
            }
        }

        /// <summary>
        /// 1コマずつのGIFを、各コマの色表を局所色表にして1つのアニメGIFにまとめる
        /// </summary>
        private static byte[] JoinGifFrames(List<byte[]> frames, int width, int height, int delay)
        {
            using (MemoryStream o = new MemoryStream())
            {
                // Writes the header, then a logical screen descriptor with the width and height
                // little-endian and a packed byte of zero, so the output has no global colour
                // table.
                o.Write(Encoding.ASCII.GetBytes("GIF89a"), 0, 6);
                o.Write(new byte[] { (byte)width, (byte)(width >> 8), (byte)height, (byte)(height >> 8), 0, 0, 0 }, 0, 7);
                // Application extension that makes viewers repeat the animation; its loop count
                // bytes are zero, which means endless looping.
                byte[] loop = { 0x21, 0xFF, 0x0B, (byte)'N', (byte)'E', (byte)'T', (byte)'S', (byte)'C', (byte)'A', (byte)'P', (byte)'E', (byte)'2', (byte)'.', (byte)'0', 0x03, 0x01, 0x00, 0x00, 0x00 };
                o.Write(loop, 0, loop.Length);
                foreach (byte[] f in frames)
                {
                    int packed = f[10];
                    // Offset 10 is the frame's screen descriptor packed byte. With the table flag
                    // set and size bits n, the table holds 2^(n+1) colours of 3 bytes each; for
                    // example, n = 7 gives 3 << 8 = 768 bytes.
                    int tableSize = ((packed & 0x80) != 0) ? 3 << ((packed & 0x07) + 1) : 0;
                    // 13 skips the 6-byte header and the 7-byte screen descriptor, and tableSize
                    // then skips the global table.
                    int pos = 13 + tableSize;
                    // 拡張ブロックは捨てる
                    while (f[pos] == 0x21)
                    {
                        // Skips the introducer and label, then each sub-block (a length byte plus
                        // data) until the zero-length terminator.
                        pos += 2;
                        while (f[pos] != 0) pos += f[pos] + 1;
                        pos++;
                    }
                    // A graphic control extension carrying the chosen delay in hundredths of a
                    // second, little-endian, is written before every frame.
                    o.Write(new byte[] { 0x21, 0xF9, 0x04, 0x00, (byte)delay, (byte)(delay >> 8), 0x00, 0x00 }, 0, 8);
                    byte[] desc = new byte[10];
                    Array.Copy(f, pos, desc, 0, 10);
                    int localPacked = desc[9];
                    if (tableSize > 0 && (localPacked & 0x80) == 0)
                    {
                        // When the frame used its global table, the descriptor is marked as having
                        // a local table with the same size bits; the interlace bit is kept.
                        desc[9] = (byte)(0x80 | (localPacked & 0x40) | (packed & 0x07));
                    }
                    o.Write(desc, 0, 10);
                    if ((localPacked & 0x80) == 0)
                    {
                        // The frame's global table bytes become its local table; with no global
                        // table, tableSize is 0 and nothing is written.
                        o.Write(f, 13, tableSize);
                    }
                    pos += 10;
                    // 画像データ(局所色表があればそれも)から終端 0x3B の手前まで
                    o.Write(f, pos, f.Length - 1 - pos);
                }
                // A single trailer closes the combined file, since each frame's own trailer was
                // left out.
                o.WriteByte(0x3B);
                return o.ToArray();
            }
        }

        /// <summary>
        /// 表示中の材料モデルの三角形(世界座標、mm、Z軸を上に)
        /// </summary>
        private List<Vector3[]> GetTriangles()
        {
            List<Vector3[]> triangles = new List<Vector3[]>();
            // Only models that are not hidden, sit in a visible folder and are material models are
            // exported.
            foreach (_2xObject model in SceneModels.Where(m => !m.Hide && IsModelVisible(m) && _2xUtility.IsMaterialModel(m)))
            {
                // 部品モデル(メッシュ)・加工済み・ワイヤーメッシュは外形の箱でなく、形状加工と同じメッシュの面を出す
                MeshInfoItem mesh = (model is _2xPolygon && MeshModelMng != null) ? MeshModelMng.GetItem(((_2xPolygon)model).ListPolygon) : null;
                _2xBoolean boolean = model as _2xBoolean;
                _2xWireMesh wireMesh = model as _2xWireMesh;
                // Boolean and wire-mesh models supply their own vertices and faces; polygon models
                // use those of the MeshModelMng item for their polygon list. Whenever no face list
                // results, the model is converted to a Net3dBool solid instead.
                Vector3[] meshVertex = (boolean != null) ? boolean.MeshVertex : (wireMesh != null) ? wireMesh.MeshVertex : mesh?.MeshVertex.ToArray();
                List<FaceInfo> meshFaces = (boolean != null) ? boolean.MeshFaceInfo : (wireMesh != null) ? wireMesh.MeshFaceInfo : mesh?.MeshFaceInfo;
                Net3dBool.Solid solid = (meshFaces == null) ? model.ConvertCadiyToNet3dBoolSolid() : null;
                Vector3[] points = (meshFaces != null) ? meshVertex : solid.getVertices().Select(p => new Vector3((float)p.x, (float)p.y, (float)p.z)).ToArray();
                // Faces are split into fans from their first vertex: a face with n vertices gives
                // n - 2 triangles, so a quad 0,1,2,3 gives (0,1,2) and (0,2,3).
                int[] indices = (meshFaces != null) ? meshFaces.SelectMany(f => Enumerable.Range(1, Math.Max(0, f.nVertex - 2)).SelectMany(i => new[] { f.indices[0], f.indices[i], f.indices[i + 1] })).ToArray() : solid.getIndices();
                Matrix4 rot = Matrix4.CreateFromQuaternion(model.Quaternion);
                Vector3[] world = points.Select(p =>
                {
                    Vector3 v = Vector3.TransformPosition(p, rot) + model.Location;
                    // Rotation and location are applied first. Then Y and Z swap, with Z negated,
                    // to make Z the up axis, and ×1000 gives mm; for example, (0.1, 0.2, 0.3)
                    // becomes (100, -300, 200).
                    return new Vector3(v.X, -v.Z, v.Y) * 1000f;
                }).ToArray();
                // Reads whole triples only, so a trailing partial triple of indices is ignored.
                for (int i = 0; i + 2 < indices.Length; i += 3)
                {
                    triangles.Add(new[] { world[indices[i]], world[indices[i + 1]], world[indices[i + 2]] });
                }
            }
            return triangles;
        }

        /// <summary>
        /// バイナリSTL
        /// </summary>
        private byte[] CreateStl()
        {
            List<Vector3[]> triangles = GetTriangles();
            using (MemoryStream ms = new MemoryStream())
            using (BinaryWriter w = new BinaryWriter(ms))
            {
                // Binary STL layout: an 80-byte header, a 32-bit triangle count, then 50 bytes per
                // triangle (normal and three vertices as 12 floats, plus a 2-byte attribute). Ten
                // triangles give 84 + 500 = 584 bytes.
                w.Write(Encoding.ASCII.GetBytes("caDIY3D".PadRight(80)));
                w.Write((uint)triangles.Count);
                foreach (Vector3[] t in triangles)
                {
                    Vector3 n = Vector3.Cross(t[1] - t[0], t[2] - t[0]);
                    // A degenerate triangle has a zero cross product, and its normal is written as
                    // zero instead of being normalised.
                    n = (n.LengthSquared > 0) ? n.Normalized() : n;
                    foreach (Vector3 v in new[] { n, t[0], t[1], t[2] })
                    {
                        w.Write(v.X); w.Write(v.Y); w.Write(v.Z);
                    }
                    w.Write((ushort)0);
                }
                w.Flush();
                return ms.ToArray();
            }
        }

        private void buttonSaveSTL_Click(object sender, RoutedEventArgs e)
        {
            string path = AskSavePath("STL (*.stl)|*.stl", ".stl");
            if (path == null) return;
            try
            {
                File.WriteAllBytes(path, CreateStl());
                ShowResult(true);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                ShowResult(false, ex);
            }
        }

        /// <summary>
        /// DXF(R12、三角形を 3DFACE で)
        /// </summary>
        private void buttonSaveDXF_Click(object sender, RoutedEventArgs e)
        {
            string path = AskSavePath("DXF (*.dxf)|*.dxf", ".dxf");
            if (path == null) return;
            var inv = System.Globalization.CultureInfo.InvariantCulture;
            // Minimal DXF: only an ENTITIES section, with each triangle as a 3DFACE on layer 0.
            StringBuilder sb = new StringBuilder("0\nSECTION\n2\nENTITIES\n");
            foreach (Vector3[] t in GetTriangles())
            {
                sb.Append("0\n3DFACE\n8\n0\n");
                // A 3DFACE needs four corners, so the third corner is repeated for a triangle.
                Vector3[] corners = { t[0], t[1], t[2], t[2] };
                for (int i = 0; i < 4; i++)
                {
                    // Group codes 10–13, 20–23 and 30–33 hold the X, Y and Z of corners 1–4,
                    // written with up to three decimals in the invariant culture.
                    sb.AppendFormat(inv, "{0}\n{1:0.###}\n{2}\n{3:0.###}\n{4}\n{5:0.###}\n", 10 + i, corners[i].X, 20 + i, corners[i].Y, 30 + i, corners[i].Z);
                }
            }
            sb.Append("0\nENDSEC\n0\nEOF\n");
            try
            {
                File.WriteAllText(path, sb.ToString(), Encoding.ASCII);
                ShowResult(true);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                ShowResult(false, ex);
            }
        }

        /// <summary>
        /// STLを接続した端末(MTP)の caDIY3D フォルダへ転送する
        /// </summary>
        private void buttonTransferAR_Click(object sender, RoutedEventArgs e)
        {
            PortableDevice device = comboDevices.SelectedValue as PortableDevice;
            if (device == null)
            {
                CustomMessageBox.Show(this, Properties.Resources.ArFileExportMsgNoPortableDevices + Environment.NewLine + Properties.Resources.ArFileExportMsgIsMTPMode,
                    Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            string name = textBoxARFileName.Text.Trim();
            if (name.Length == 0 || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                CustomMessageBox.Show(this, (name.Length == 0) ? Properties.Resources.ArFileExportFileNameEmpty : Properties.Resources.ArFileExportFileNameRestrictions,
                    Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }
            // The STL is first written to the temporary folder and deleted again in the finally
            // block after the transfer.
            string local = Path.Combine(_2xUtility.TempPath, name + ".stl");
            try
            {
                File.WriteAllBytes(local, CreateStl());
                device.Connect();
                try
                {
                    string topId = null;
                    // SerchFolder also sets topId, which becomes the parent when the folder has to
                    // be created.
                    PortableDeviceFolder folder = device.SerchFolder(AR_DEVICE_FOLDER, ref topId);
                    string folderId = folder?.Id;
                    if (folder == null && !device.CreateFolder(AR_DEVICE_FOLDER, topId, ref folderId))
                    {
                        ShowResult(false);
                        return;
                    }
                    // Asks before overwriting only when the folder already existed and holds a
                    // file of the same name. Answering No returns without a message, while the
                    // finally block still disconnects and deletes the local file.
                    if (folder != null && folder.Files.Any(f => f.Name == name + ".stl") &&
                        CustomMessageBox.Show(this, Properties.Resources.ArFileExportExistSaveFile, Properties.Resources.mainmsgTtlConf, MessageBoxButton.YesNo, MessageBoxImage.Question) != MessageBoxResult.Yes)
                    {
                        return;
                    }
                    // Existing files of the same name are deleted before the transfer; a newly
                    // created folder has none to remove.
                    foreach (PortableDeviceFile old in (folder?.Files ?? new List<PortableDeviceObject>()).OfType<PortableDeviceFile>().Where(f => f.Name == name + ".stl"))
                    {
                        device.DeleteFile(old);
                    }
                    device.TransferContentToDevice(local, folderId);
                }
                finally
                {
                    device.Disconnect();
                    File.Delete(local);
                }
                ShowResult(true);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is System.Runtime.InteropServices.COMException)
            {
                ShowResult(false, ex);
            }
        }

        /// <summary>
        /// MR(HoloLens)アプリ向けの出力。データはSTLをBase64にしたもの。
        /// </summary>
        private void buttonSaveMR_Click(object sender, RoutedEventArgs e)
        {
            // No file is written here; MrFileExportWindow receives the STL bytes as Base64 text.
            MrFileExportWindow dlg = new MrFileExportWindow { Owner = this, MrFormatData = Convert.ToBase64String(CreateStl()) };
            dlg.ShowDialog();
        }
    }
}
