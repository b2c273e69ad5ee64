using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using OpenTK;
using OpenTK.Graphics;

namespace caDiy3D
{
    /// <summary>
    /// 図面の印刷(フォルダごとのカメラ・向き・1枚/2x2枚・左右の視点)。サムネイル用の画面外描画も受け持つ。
    /// </summary>
    public partial class PrinterWindow
    {
        /// <summary>印刷時の解像度(dpi)</summary>
        private const int PRINT_DPI = 200;
        /// <summary>左右の視点のずらし角(度)</summary>
        private const float SIDE_CAMERA_ANGLE = 3.0f;

        /// <summary>
        /// Starts true so radio-button events raised while the XAML loads, or while
        /// PrinterWindowInitialize fills the radios, never reach Option_Changed before the
        /// properties are ready.
        /// </summary>
        private bool m_Initializing = true;
        /// <summary>
        /// Non-null only while RenderTarget runs. During that time IsModelVisible uses the print
        /// item's saved layer visibility instead of the live layer list.
        /// </summary>
        private List<LayerVisibleInfo> m_RenderLayerVisibles;
        /// <summary>
        /// Each entry holds the source bitmap, the pixel rectangle cut from it for one printed
        /// page, and the header title. In 2x2 layout four entries share one bitmap.
        /// </summary>
        private readonly List<Tuple<Bitmap, Rectangle, string>> m_Pages = new List<Tuple<Bitmap, Rectangle, string>>();
        private int m_PageIndex;

        public PrintDocument PrintDocument { get; set; }
        public PrintDirection PrintDirection { get; set; }
        public PrintLayout PrintLayout { get; set; }
        public CameraPosition CameraPosition { get; set; }
        public List<PrintListItem> PrintTarget { get; set; }
        public RectangleF PrintArea { get; set; }
        public Rectangle PrintPaperSize { get; set; }
        /// <summary>System.Drawing.Size なら画面外描画の既定の大きさ</summary>
        public object PrintSize { get; set; }
        public string SceneName { get; set; }
        public List<_2xObject> SceneModels { get; set; }
        public List<_2xObject> AddPreModel { get; set; }
        public _2xCamera Camera { get; set; }
        public bool LimitMode { get; set; }
        public _2xSettings Settings { get; set; }
        public bool CaptureWindowVisibled { get; set; }
        public GLControl GLControl { get; set; }
        public Dictionary<string, _2xCamera> DicCameraInfoNormalPrinting { get; set; }
        public ListBox MainWindowListBoxLayer { get; set; }
        public string UserAccount { get; set; }

        public PrinterWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 印刷の準備(印刷可能範囲が無ければプリンターの設定から)。プリンターが無くても画面外描画はできる。
        /// </summary>
        public void PrintFunctionInitialize()
        {
            // Without a valid printer the print area is left as it is, but offscreen rendering
            // still works.
            if (PrintDocument == null || !PrintDocument.PrinterSettings.IsValid)
            {
                return;
            }
            PageSettings ps = PrintDocument.DefaultPageSettings;
            // The area is taken from the printer only when none was given, so an area the caller
            // supplied is kept.
            if (PrintArea.Width <= 0 || PrintArea.Height <= 0)
            {
                PrintArea = ps.PrintableArea;
                PrintPaperSize = new Rectangle(0, 0, ps.PaperSize.Width, ps.PaperSize.Height);
            }
        }

        /// <summary>
        /// 表示中のフォルダのモデルを camera から bmp の大きさで描く
        /// </summary>
        public void CreateOffScreenRender(ref Bitmap bmp, _2xCamera camera)
        {
            _2xOffScreen.Render(GLControl, SceneModels, camera, bmp, IsModelVisible, m => camera.LayerColorMode ? GetLayerColor(m) : default(Color4), Color.White);
        }

        private IEnumerable<LayerListItem> Layers
        {
            get { return (MainWindowListBoxLayer != null) ? MainWindowListBoxLayer.Items.OfType<LayerListItem>() : Enumerable.Empty<LayerListItem>(); }
        }

        private bool IsModelVisible(_2xObject model)
        {
            if (m_RenderLayerVisibles != null)
            {
                // A model whose layer has no saved entry is treated as visible.
                LayerVisibleInfo info = m_RenderLayerVisibles.FirstOrDefault(v => v.LayerID == model.Layer);
                return info == null || info.Visibled;
            }
            // The same rule applies against the live layer list: a layer that is not found counts
            // as visible.
            LayerListItem layer = Layers.FirstOrDefault(l => l.LayerID == model.Layer);
            return layer == null || layer.IsLayerVisible;
        }

        /// <summary>フォルダ色で描くときの色</summary>
        private Color4 GetLayerColor(_2xObject model)
        {
            LayerListItem layer = Layers.FirstOrDefault(l => l.LayerID == model.Layer);
            // Only a solid brush gives a single colour. Any other brush, or an unknown layer,
            // yields default(Color4).
            System.Windows.Media.SolidColorBrush brush = (layer != null) ? layer.LayerColor as System.Windows.Media.SolidColorBrush : null;
            return (brush != null) ? new Color4(brush.Color.R, brush.Color.G, brush.Color.B, brush.Color.A) : default(Color4);
        }

        /// <summary>
        /// 画面を設定から作る。印刷対象は今の視点と、カメラを持つフォルダ。
        /// </summary>
        public void PrinterWindowInitialize()
        {
            m_Initializing = true;
            radioPortrait.IsChecked = PrintDirection != PrintDirection.pdLandscape;
            radioLandscape.IsChecked = PrintDirection == PrintDirection.pdLandscape;
            radioSinglePage.IsChecked = PrintLayout == PrintLayout.plSinglePage;
            radioMultiPage.IsChecked = PrintLayout == PrintLayout.plMultiPage;
            radioCameraLeft.IsChecked = CameraPosition == CameraPosition.Left;
            radioCameraNormal.IsChecked = CameraPosition == CameraPosition.Normal;
            radioCameraRight.IsChecked = CameraPosition == CameraPosition.Right;

            // PrintTarget is rebuilt from scratch. Index 0 is always the current view, which
            // StoreAdjustedCamera and the reset button rely on.
            PrintTarget.Clear();
            _2xCamera current;
            // An adjusted camera stored under the empty key replaces the main camera for the
            // current view.
            if (DicCameraInfoNormalPrinting == null || !DicCameraInfoNormalPrinting.TryGetValue(string.Empty, out current))
            {
                current = Camera;
            }
            PrintListItem view = new PrintListItem { Title = SceneName ?? string.Empty, Camera = current, Checked = true };
            if (MainWindowListBoxLayer != null)
            {
                view.SetVisibleLayer(MainWindowListBoxLayer);
            }
            PrintTarget.Add(view);
            // Only folders that have a camera are listed. Their adjusted cameras are looked up by
            // folder name, so folders with the same name share one entry.
            foreach (LayerListItem layer in Layers.Where(l => l.Camera != null))
            {
                _2xCamera adjusted = null;
                bool has = DicCameraInfoNormalPrinting != null && DicCameraInfoNormalPrinting.TryGetValue(layer.LayerText, out adjusted);
                PrintListItem item = new PrintListItem { Title = layer.LayerText, Camera = has ? adjusted : layer.Camera };
                layer.SaveLayerVisible(out item.m_LayerVisibles);
                PrintTarget.Add(item);
            }
            listBoxPrintTarget.ItemsSource = PrintTarget;
            listBoxPrintTarget.SelectedIndex = 0;

            // PrintDocument must be non-null here, unlike in PrintFunctionInitialize.
            textBlockPrinterName.Text = PrintDocument.PrinterSettings.PrinterName;
            buttonPrint.IsEnabled = !LimitMode;
            // The flag is cleared before the preview is drawn, so later radio changes are handled.
            m_Initializing = false;
            UpdatePreview();
        }

        private void Option_Changed(object sender, RoutedEventArgs e)
        {
            if (m_Initializing)
            {
                return;
            }
            PrintDirection = (radioLandscape.IsChecked == true) ? PrintDirection.pdLandscape : PrintDirection.pdPortrait;
            PrintLayout = (radioMultiPage.IsChecked == true) ? PrintLayout.plMultiPage : PrintLayout.plSinglePage;
            CameraPosition = (radioCameraLeft.IsChecked == true) ? CameraPosition.Left : (radioCameraRight.IsChecked == true) ? CameraPosition.Right : CameraPosition.Normal;
            // Page settings are written only for a valid printer.
            if (PrintDocument.PrinterSettings.IsValid)
            {
                PrintDocument.DefaultPageSettings.Landscape = PrintDirection == PrintDirection.pdLandscape;
            }
            UpdatePreview();
        }

        /// <summary>
        /// 印刷に使うカメラ(実寸枠・左右の視点を反映した複製)
        /// </summary>
        private _2xCamera GetPrintCamera(PrintListItem item)
        {
            // Works on a new camera built from the item's, so the side angle and real-size frame
            // are not added again on every preview.
            _2xCamera cam = new _2xCamera(item.Camera);
            if (CameraPosition != CameraPosition.Normal)
            {
                // Left turns by -3 degrees and Right by +3. Position is called after the rotation,
                // as in the drag handler.
                cam.Rotation((CameraPosition == CameraPosition.Left) ? -SIDE_CAMERA_ANGLE : SIDE_CAMERA_ANGLE, 0);
                cam.Position();
            }
            if (cam.RealPrintFrameMode)
            {
                cam.SetRealSize(PrintArea, PrintDirection, PrintLayout);
            }
            return cam;
        }

        /// <summary>
        /// 印刷可能範囲の大きさ(1/100インチ、向きを反映)
        /// </summary>
        private SizeF PageArea
        {
            get
            {
                RectangleF area = PrintArea;
                // In landscape the sides swap. For example, an 800x1100 area (in 1/100 inch)
                // becomes 1100x800.
                return (PrintDirection == PrintDirection.pdLandscape) ? new SizeF(area.Height, area.Width) : area.Size;
            }
        }

        private bool IsThreeViews
        {
            get { return checkThreeViews.IsChecked == true; }
        }

        private Bitmap RenderTarget(PrintListItem item, int width)
        {
            SizeF page = PageArea;
            // The 2x2 layout renders one bitmap twice as wide and twice as tall, which is later
            // cut into four pages. Three-view mode ignores 2x2 and always gives one page.
            int pages = (PrintLayout == PrintLayout.plMultiPage && !IsThreeViews) ? 2 : 1;
            // Height follows the page aspect ratio and is at least 1 px. For example, width 400 on
            // an 800x1100 page gives height 550.
            int height = Math.Max(1, (int)(width * page.Height / page.Width));
            Bitmap bmp = new Bitmap(width * pages, height * pages, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            // The finally block clears this again, so later renders such as thumbnails use the
            // live layer list.
            m_RenderLayerVisibles = item.m_LayerVisibles;
            try
            {
                if (!IsThreeViews)
                {
                    CreateOffScreenRender(ref bmp, GetPrintCamera(item));
                    return bmp;
                }
                // 三面図: 上に平面図とカメラ、下に正面図と右側面図
                var views = new[]
                {
                    Tuple.Create((ViewMode?)ViewMode.eViewTop, Properties.Resources.PrinterWindow_ThreeViewImage_TopView),
                    Tuple.Create((ViewMode?)null, Properties.Resources.PrinterWindow_ThreeViewImage_Camera),
                    Tuple.Create((ViewMode?)ViewMode.eViewFront, Properties.Resources.PrinterWindow_ThreeViewImage_FrontView),
                    Tuple.Create((ViewMode?)ViewMode.eViewRight, Properties.Resources.PrinterWindow_ThreeViewImage_RightView),
                };
                using (Graphics g = Graphics.FromImage(bmp))
                using (Font font = new Font(Settings?.ObjectTextFont ?? "Meiryo UI", Math.Max(8, width / 60), GraphicsUnit.Pixel))
                {
                    // Column is i%2 and row is i/2. With 400x550 the quadrants are 200x275 at
                    // (0,0), (200,0), (0,275) and (200,275).
                    for (int i = 0; i < views.Length; i++)
                    {
                        // Each view gets a fresh camera, so the view mode set for one view does
                        // not carry over to the next.
                        _2xCamera cam = GetPrintCamera(item);
                        // The camera entry (null) keeps the item's own view mode.
                        if (views[i].Item1.HasValue)
                        {
                            cam.viewMode = views[i].Item1.Value;
                            cam.Position();
                        }
                        // With an odd width or height, integer division drops the last pixel row
                        // or column.
                        Bitmap part = new Bitmap(width / 2, height / 2, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                        CreateOffScreenRender(ref part, cam);
                        int x = (i % 2) * width / 2, y = (i / 2) * height / 2;
                        g.DrawImage(part, x, y);
                        // The size is reduced by 1 so the border stays inside its quadrant.
                        g.DrawRectangle(Pens.Gray, x, y, width / 2 - 1, height / 2 - 1);
                        g.DrawString(views[i].Item2, font, Brushes.Black, x + 4, y + 4);
                        part.Dispose();
                    }
                }
                return bmp;
            }
            finally
            {
                m_RenderLayerVisibles = null;
            }
        }

        private void UpdatePreview()
        {
            PrintListItem item = listBoxPrintTarget.SelectedItem as PrintListItem;
            if (item == null || GLControl == null)
            {
                imagePreview.Source = null;
                return;
            }
            // The preview is always rendered 400 px wide per page.
            using (Bitmap bmp = RenderTarget(item, 400))
            {
                // The GDI bitmap from GetHbitmap is not owned by the BitmapSource and must be
                // freed with DeleteObject.
                IntPtr hbmp = bmp.GetHbitmap();
                imagePreview.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hbmp, IntPtr.Zero, Int32Rect.Empty,
                    System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                DeleteObject(hbmp);
            }
            // This must match BeginPrint: each checked target gives 4 pages in 2x2 layout,
            // otherwise 1.
            int count = PrintTarget.Count(t => t.Checked) * ((PrintLayout == PrintLayout.plMultiPage && !IsThreeViews) ? 4 : 1);
            textBlockPrintPages.Text = Properties.Resources.PrinterWindow_textBlockPrintPages + " " + count;
        }

        #region 表示の調整(プレビューをドラッグで回転・ホイールで拡大縮小)
        private System.Windows.Point? m_DragPoint;

        /// <summary>調整した視点を対象(今の視点は空文字、フォルダはその名前)ごとに覚える</summary>
        private void StoreAdjustedCamera(PrintListItem item)
        {
            if (DicCameraInfoNormalPrinting != null)
            {
                // The key is empty for index 0 and the folder title otherwise, matching the
                // lookups in PrinterWindowInitialize.
                DicCameraInfoNormalPrinting[(PrintTarget.IndexOf(item) == 0) ? string.Empty : item.Title] = new _2xCamera(item.Camera);
            }
        }

        private void preview_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            m_DragPoint = e.GetPosition(imagePreview);
        }

        private void preview_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            m_DragPoint = null;
            // The preview is redrawn only when the drag ends, not on each move.
            UpdatePreview();
        }

        private void preview_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            PrintListItem item = listBoxPrintTarget.SelectedItem as PrintListItem;
            if (item == null || m_DragPoint == null || e.LeftButton != System.Windows.Input.MouseButtonState.Pressed)
            {
                return;
            }
            System.Windows.Point p = e.GetPosition(imagePreview);
            // Mouse pixel deltas are passed directly as rotation amounts.
            item.Camera.Rotation((float)(p.X - m_DragPoint.Value.X), (float)(p.Y - m_DragPoint.Value.Y));
            item.Camera.Position();
            // The drag point advances, so each move rotates only by the new increment.
            m_DragPoint = p;
            StoreAdjustedCamera(item);
        }

        private void preview_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            PrintListItem item = listBoxPrintTarget.SelectedItem as PrintListItem;
            if (item == null) return;
            if (e.Delta > 0) item.Camera.ZoomIn(0.1f); else item.Camera.ZoomOut(0.1f);
            item.Camera.Position();
            StoreAdjustedCamera(item);
            UpdatePreview();
        }

        private void buttonReset3DView_Click(object sender, RoutedEventArgs e)
        {
            PrintListItem item = listBoxPrintTarget.SelectedItem as PrintListItem;
            if (item == null) return;
            LayerListItem layer = Layers.FirstOrDefault(l => l.Camera != null && l.LayerText == item.Title);
            // The current view, and any folder that is no longer found, fall back to the main
            // camera. The stored entry is then overwritten.
            item.Camera = (PrintTarget.IndexOf(item) == 0 || layer == null) ? Camera : layer.Camera;
            StoreAdjustedCamera(item);
            UpdatePreview();
        }
        #endregion

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        private void buttonSelectPrinter_Click(object sender, RoutedEventArgs e)
        {
            // The dialog edits PrintDocument's settings directly. Cancel returns before the area
            // is refreshed.
            using (var dlg = new System.Windows.Forms.PrintDialog { Document = PrintDocument, UseEXDialog = true })
            {
                if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
            }
            PageSettings ps = PrintDocument.DefaultPageSettings;
            PrintArea = ps.PrintableArea;
            PrintPaperSize = new Rectangle(0, 0, ps.PaperSize.Width, ps.PaperSize.Height);
            textBlockPrinterName.Text = PrintDocument.PrinterSettings.PrinterName;
            // Option_Changed is suppressed while the radios follow the paper orientation, then
            // called once.
            m_Initializing = true;
            radioLandscape.IsChecked = ps.Landscape;
            radioPortrait.IsChecked = !ps.Landscape;
            m_Initializing = false;
            Option_Changed(sender, e);
        }

        private void buttonPrint_Click(object sender, RoutedEventArgs e)
        {
            // This guard applies even if the button is enabled some other way.
            if (LimitMode)
            {
                return;
            }
            if (!PrintDocument.PrinterSettings.IsValid)
            {
                CustomMessageBox.Show(this, Properties.Resources.PrinterWindowSelectPrinter, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            try
            {
                PrintDocument.DefaultPageSettings.Landscape = PrintDirection == PrintDirection.pdLandscape;
                // If there is no scene name, the document is named after the window title.
                PrintDocument.DocumentName = string.IsNullOrEmpty(SceneName) ? Title : SceneName;
                // 文書は主画面と共有なので、印刷の間だけこの画面の処理を付ける
                PrintDocument.BeginPrint += PrintDocument_BeginPrint;
                PrintDocument.PrintPage += PrintDocument_PrintPage;
                PrintDocument.EndPrint += PrintDocument_EndPrint;
                try
                {
                    PrintDocument.Print();
                }
                finally
                {
                    // Handlers are removed even when printing throws, so later prints from the
                    // main window do not run them.
                    PrintDocument.BeginPrint -= PrintDocument_BeginPrint;
                    PrintDocument.PrintPage -= PrintDocument_PrintPage;
                    PrintDocument.EndPrint -= PrintDocument_EndPrint;
                }
                // The window closes only after a successful print. For printer errors it stays
                // open.
                Close();
            }
            catch (Exception ex) when (ex is InvalidPrinterException || ex is System.ComponentModel.Win32Exception)
            {
                Log.GetInstance().WriteException(ex);
                CustomMessageBox.Show(this, Properties.Resources.PrinterWindowFailedPrint, Properties.Resources.mainmsgTtlConf, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// 印刷するページを作る(チェックした対象ごとに1枚、2x2なら4枚に分ける)
        /// </summary>
        private void PrintDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            m_Pages.Clear();
            m_PageIndex = 0;
            // PrintArea is in 1/100 inch. At 200 dpi an 800-wide area gives 1600 px.
            int width = (int)(PageArea.Width * PRINT_DPI / 100);
            // A null PrintTarget yields no pages.
            foreach (PrintListItem item in (PrintTarget ?? new List<PrintListItem>()).Where(t => t.Checked))
            {
                Bitmap bmp = RenderTarget(item, width);
                // This must equal the page multiplier used in RenderTarget.
                int n = (PrintLayout == PrintLayout.plMultiPage && !IsThreeViews) ? 2 : 1;
                int pw = bmp.Width / n, ph = bmp.Height / n;
                for (int y = 0; y < n; y++)
                {
                    for (int x = 0; x < n; x++)
                    {
                        // Pages are added row by row: top-left, top-right, bottom-left,
                        // bottom-right.
                        m_Pages.Add(Tuple.Create(bmp, new Rectangle(x * pw, y * ph, pw, ph), item.Title));
                    }
                }
            }
        }

        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // With no pages, nothing is drawn and printing ends.
            if (m_PageIndex >= m_Pages.Count)
            {
                e.HasMorePages = false;
                return;
            }
            var page = m_Pages[m_PageIndex++];
            RectangleF area = new RectangleF(e.MarginBounds.Left, e.MarginBounds.Top, e.MarginBounds.Width, e.MarginBounds.Height);
            // The main window camera's mode decides fit or real size for every page, not the
            // item's own camera.
            if (!Camera.RealPrintFrameMode || IsThreeViews)
            {
                // 比率を保って用紙に収める
                float scale = Math.Min(area.Width / page.Item2.Width, area.Height / page.Item2.Height);
                // Example: margins of 650x900 and a 1600x2200 px page give a scale of min(0.406,
                // 0.409) = 0.406, so the image is drawn at 650x893.
                area = new RectangleF(area.X, area.Y, page.Item2.Width * scale, page.Item2.Height * scale);
            }
            else
            {
                // 実寸: カメラを合わせた印刷可能範囲(原点はその左上)に描く
                area = new RectangleF(PointF.Empty, PageArea);
            }
            e.Graphics.DrawImage(page.Item1, area, page.Item2, GraphicsUnit.Pixel);
            // Empty parts are skipped, and repeated parts appear once, for example when a title
            // equals the scene name.
            string header = string.Join("  ", new[] { SceneName, page.Item3, UserAccount }.Where(s => !string.IsNullOrEmpty(s)).Distinct());
            using (Font font = new Font(Settings?.ObjectTextFont ?? "Meiryo UI", 9))
            {
                e.Graphics.DrawString(header, font, Brushes.Black, e.MarginBounds.Left, e.MarginBounds.Top);
            }
            e.HasMorePages = m_PageIndex < m_Pages.Count;
        }

        private void PrintDocument_EndPrint(object sender, PrintEventArgs e)
        {
            // Distinct is needed because 2x2 pages share one bitmap, which must be disposed once.
            foreach (Bitmap bmp in m_Pages.Select(p => p.Item1).Distinct())
            {
                bmp.Dispose();
            }
            m_Pages.Clear();
        }
    }
}
