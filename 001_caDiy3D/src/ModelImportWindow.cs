/*
 * Edits the properties of an imported 3D model (name, weight, price, remarks, genre, color,
 * opacity, highlight, icon image, unit and axis) and reports each user change to the owner through
 * events rather than changing any model itself. The owner pushes and reads values through
 * properties that sit directly on the controls. The icon can be loaded from a file, cleared, or
 * captured. A capture opens a CaptureFrame and raises ModelCaptureStarted. Each capture request
 * from the frame raises ModelCaptureExecute with a pixel rectangle, and closing the frame raises
 * ModelCaptureEnded. OK validates input and raises ModelOkClicked before closing, and OK and
 * Cancel do nothing while a capture frame is open.
 */
namespace caDiy3D
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Runtime.InteropServices;
    using System.Windows.Interop;
    using MahApps.Metro.Controls;

    /// <summary>
    /// MFCイベント引数クラス
    /// 3Dモデル取込ウィンドウ(単位と軸変更イベント引数)
    /// </summary>
    public class EventUnitAxisArgs : EventArgs
    {
        /// <summary> 単位 </summary>
        public ImportUnit Unit;

        /// <summary> 軸 </summary>
        public ImportAxis Axis;
    }

    /// <summary>
    /// MFCイベント引数クラス
    /// 3Dモデルスクリーンショットイベント引数
    /// </summary>
    public class EventCaptureArgs : EventArgs
    {
        /// <summary> スクリーンショットのサイズ </summary>
        public Rect CaptureRect;
    }

    /// <summary>
    /// 3D取込みウィンドウ
    /// </summary>
    public partial class ModelImportWindow : MetroWindow
    {
        /* [ Event ] */
        /// <summary>
        /// 不透明度スライダー値変更イベント
        /// </summary>
        public event EventHandler<EventArgs> OpacitySliderValueChanged;

        /// <summary>
        /// 不透明度スライダー値変更イベントメソッド
        /// </summary>
        protected virtual void OnOpacitySliderValueChanged(EventArgs e)
        {
            // With no subscriber the call does nothing. The sender passed is the opacity slider
            // rather than the window, so handlers can read the slider directly.
            if (OpacitySliderValueChanged != null)
            {
                OpacitySliderValueChanged(this.sliderPolygonOpacity, e);   // イベント発生
            }
        }

        /// <summary>
        /// ハイライト値変更イベント
        /// </summary>
        public event EventHandler<EventArgs> SpecularSliderValueChanged;
        /// <summary>
        /// ハイライト値変更イベントメソッド
        /// </summary>
        protected virtual void OnSpecularSliderValueChanged(EventArgs e)
        {
            if (SpecularSliderValueChanged != null)
            {
                // The sender is the highlight slider, not the window.
                SpecularSliderValueChanged(this.sliderPolygonSpecular, e);   // イベント発生
            }
        }

        /// <summary>
        /// モデル色変更イベント
        /// </summary>
        public event EventHandler<EventArgs> ModelColorChanged;
        /// <summary>
        /// モデル色変更イベントメソッド
        /// </summary>
        protected virtual void OnModelColorChanged(EventArgs e)
        {
            if (ModelColorChanged != null)
            {
                // The sender is the color button, whose Background brush holds the chosen color.
                ModelColorChanged(this.buttonPolygonColor, e);     // イベント発生
            }
        }

        /// <summary>
        /// 単位・軸変更イベント
        /// </summary>
        public event EventHandler<EventUnitAxisArgs> ModelUnitAxisChanged;
        /// <summary>
        /// 単位・軸変更イベントメソッド
        /// </summary>
        protected virtual void OnModelUnitAxisChanged(EventUnitAxisArgs e)
        {
            if (ModelUnitAxisChanged != null)
            {
                ModelUnitAxisChanged(this, e);     // イベント発生
            }
        }

        /// <summary>
        /// スクリーンショット開始イベント
        /// </summary>
        public event EventHandler<EventArgs> ModelCaptureStarted;
        /// <summary>
        /// スクリーンショット開始イベントメソッド
        /// </summary>
        protected virtual void OnModelCaptureStarted(EventArgs e)
        {
            if (ModelCaptureStarted != null)
            {
                ModelCaptureStarted(this, e);     // イベント発生
            }
        }

        /// <summary>
        /// スクリーンショットイベント
        /// </summary>
        public event EventHandler<EventCaptureArgs> ModelCaptureExecute;
        /// <summary>
        /// スクリーンショットイベントメソッド
        /// </summary>
        protected virtual void OnModelCaptureExecute(EventCaptureArgs e)
        {
            if (ModelCaptureExecute != null)
            {
                ModelCaptureExecute(this, e);     // イベント発生
            }
        }

        /// <summary>
        /// スクリーンショット終了イベント
        /// </summary>
        public event EventHandler<EventArgs> ModelCaptureEnded;
        /// <summary>
        /// スクリーンショット終了イベントメソッド
        /// </summary>
        protected virtual void OnModelCaptureEnded(EventArgs e)
        {
            if (ModelCaptureEnded != null)
            {
                ModelCaptureEnded(this, e);     // イベント発生
            }
        }

        /// <summary>
        /// OKイベント
        /// </summary>
        public event EventHandler<EventArgs> ModelOkClicked;
        /// <summary>
        /// OKイベントメソッド
        /// </summary>
        protected virtual void OnModelOkClicked(EventArgs e)
        {
            if (ModelOkClicked != null)
            {
                ModelOkClicked(this, e);     // イベント発生
            }
        }

        /// <summary>
        /// キャンセルイベント
        /// </summary>
        public event EventHandler<EventArgs> ModelCancelClicked;
        /// <summary>
        /// キャンセルイベントメソッド
        /// </summary>
        protected virtual void OnModelCancelClicked(EventArgs e)
        {
            if (ModelCancelClicked != null)
            {
                ModelCancelClicked(this, e);     // イベント発生
            }
        }

        /// <summary>
        /// ウィンドウが閉じたイベント
        /// </summary>
        public event EventHandler<EventArgs> WindowClosed;
        /// <summary>
        /// ウィンドウが閉じたイベントメソッド
        /// </summary>
        protected virtual void OnWindowClosed(EventArgs e)
        {
            if (WindowClosed != null)
            {
                WindowClosed(this, e);      // イベント発生
            }
        }

        /// <summary>
        /// 名前・重量・金額変更イベント
        /// </summary>
        public event EventHandler<EventArgs> ModelNamePriceWeightValueChanged;
        /// <summary>
        /// 挿入ボタンクリック後の、名前欄・重量欄・価格欄の入力文字の変更を監視するイベントメソッド
        /// </summary>
        protected virtual void OnValueChanged(object sender, RoutedEventArgs e)
        {
            // Although shaped like a routed handler, it is called only from
            // Polygon_TextValuechanged. The raised event always carries the window as sender and
            // passes the routed arguments through unchanged.
            if (ModelNamePriceWeightValueChanged != null)
            {
                ModelNamePriceWeightValueChanged(this, e);     // イベント発生
            }
        }



        /* [ Property ] */

        /// <summary> モデル名ゲッターセッター </summary>
        public string ModelName
        {
            get { return this.textboxPolygonName.Text; }
            set { this.textboxPolygonName.Text = value; }
        }

        /// <summary> モデル重量ゲッターセッター </summary>
        public float ModelWeight
        {
            get
            {
                float val = 0;
                // When parsing fails, val stays 0, so empty or non-numeric text such as "abc"
                // reads as weight 0. Parsing uses the current culture.
                float.TryParse(this.textboxPolygonWeight.Text, out val);
                return val;
            }
            // Formatting uses the current culture, matching the culture used when parsing in the
            // getter.
            set { this.textboxPolygonWeight.Text = value.ToString(); }
        }

        /// <summary> モデル金額ゲッターセッター </summary>
        public int ModelPrice
        {
            get
            {
                float val = 0;
                float.TryParse(this.textboxPolygonPrice.Text, out val);
                // The price is parsed as a float and then rounded with Math.Round's default
                // to-even rule. So "2.5" gives 2, "3.5" gives 4, and unparsable text gives 0.
                return (int)Math.Round(val);
            }
            set { this.textboxPolygonPrice.Text = value.ToString(); }
        }

        /// <summary> モデル備考ゲッターセッター </summary>
        public string ModelRemarks
        {
            get { return this.TextboxRemarksPolygon.Text; }
            set { this.TextboxRemarksPolygon.Text = value; }
        }

        /// <summary> モデル透明度ゲッターセッター </summary>
        public Int32 ModelOpacity
        {
            // The int cast truncates, so a slider value of 45.7 reads as 45.
            get { return (int)this.sliderPolygonOpacity.Value; }
            set { this.sliderPolygonOpacity.Value = value; }
        }

        /// <summary> モデルハイライトゲッターセッター </summary>
        public float ModelSpecular
        {
            // The slider works in percent while the property works in a 0–1 scale: a slider value
            // of 25 reads as 0.25, and setting 0.25 moves the slider to 25.
            get { return (float)this.sliderPolygonSpecular.Value / 100; }
            set { this.sliderPolygonSpecular.Value = (int)Math.Round(value * 100); }
        }

        /// <summary> モデル色ゲッターセッター </summary>
        public Color ModelColor
        {
            // The setter always replaces the brush, so the getter's SolidColorBrush check holds
            // after any assignment.
            set { this.buttonPolygonColor.Background = new SolidColorBrush(value); }
            get
            {
                SolidColorBrush brush = this.buttonPolygonColor.Background as SolidColorBrush;
                if (brush != null)
                {
                    return brush.Color;
                }

                // When the background is not a SolidColorBrush, the default Color is returned,
                // with all channels 0.
                return new Color();
            }
        }
        
        /// <summary> 編集時モデルリストアイテムゲッターセッター </summary>
        public ModelListItem_Polygon EditModel { get; set; }

        /// <summary>
        /// サイドパネル要素セッター
        /// </summary>
        public UIElementCollection sPanelChildren
        {
            // This is write-only. The stored collection is only handed to the genre input dialog
            // when a new genre is created.
            set { m_sPanelChildren = value; }
        }
        /// <summary> サイドパネル要素コレクション </summary>
        private UIElementCollection m_sPanelChildren;

        /// <summary> キャプチャー位置セッター </summary>
        public Point CaptureLocation { get; set; }

        /// <summary> DPI倍率セッター </summary>
        public Point DpiScale { get; set; }

        /// <summary> 画像Base64データ(圧縮済み)ゲッターセッター</summary>
        public string ImageBase64
        {
            get
            {
                return this.m_ImageBase64;
            }
            set
            {
                // Null or empty shows the type's default icon. In either case the value is stored
                // as given.
                if (String.IsNullOrEmpty(value))
                {
                    this.imagePolygonIcon.Source = _2xPartsModelImageManager.DefaultImageSource(ModelListItemType.eTypePolygonInport);
                }
                else
                {
                    var loaded_image = new _2xPartsModelImageManager(ModelListItemType.eTypePolygonInport);
                    // The compressed data is handed to the image manager, which produces the icon
                    // source shown in the window.
                    loaded_image.CompressedBase64Data = value;
                    this.imagePolygonIcon.Source = loaded_image.GetImageSource();
                }

                this.m_ImageBase64 = value;
            }
        }
        /// <summary>  画像Base64データ(圧縮済み)</summary>
        private string m_ImageBase64;

        /* [ Method ] */

        /// <summary>
        /// 初期化用
        /// </summary>
        public void AddGenre(object item)
        {
            // Items are appended at the end. New genres typed by the user are inserted before the
            // first Separator instead (see comboboxPolygonGenre_SelectionChanged).
            this.comboboxPolygonGenre.Items.Add(item);
        }
        /// <summary>
        /// ジャンルリストクリア
        /// </summary>
        public void ClearGenre()
        {
            this.comboboxPolygonGenre.Items.Clear();
        }
        /// <summary>
        /// ジャンル選択のインデックスを実行する
        /// </summary>
        public int GenreSelectIndex
        {
            // This is write-only. Setting it raises the combobox SelectionChanged handler, which
            // opens the new-genre dialog if that index holds the new-genre item.
            set { this.comboboxPolygonGenre.SelectedIndex = value; }
        }
        /// <summary>
        /// ジャンルセレクターのテキストゲッター
        /// </summary>
        public string ModelGenreName
        {
            // Returns null when nothing is selected.
            get { return (string)this.comboboxPolygonGenre.SelectedItem; }
        }

        /// <summary>
        /// Win32 entry points used only by CaptureWindow_CaptureExecute to read the capture frame's
        /// screen rectangle.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowDC")]
        private static extern IntPtr GetWindowDC(IntPtr hwnd);
        [DllImport("user32.dll", EntryPoint = "GetWindowRect")]
        private static extern int GetWindowRect(IntPtr hwnd, ref RECT lpRect);
        [DllImport("user32.dll", EntryPoint = "ReleaseDC")]
        private static extern IntPtr ReleaseDC(IntPtr hwnd, IntPtr hdc);

        //ウィンドウサイズ格納用構造体
        private struct RECT
        {
            /// <summary>
            /// Field order follows the Win32 RECT layout so GetWindowRect can fill it by reference.
            /// The values are screen coordinates in physical pixels.
            /// </summary>
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        /// <summary> 初期化完了フラグ </summary>
        private bool InitializedWindow;

        /// <summary> スクリーンショットウィンドウ </summary>
        private CaptureFrame m_CaptureWindow;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ModelImportWindow()
        {
            // コンポーネント初期化
            this.InitializeComponent();

            // 各種設定
            this.InitializedWindow = true;
            // Goes through the ImageBase64 setter so the default icon is shown at start.
            // InitializedWindow is set only after InitializeComponent, so selection changes fired
            // while the XAML loads are ignored.
            this.ImageBase64 = "";
        }

        /// <summary>
        /// Base64データからImageを復元するコンストラクタ
        /// </summary>
        public ModelImportWindow(string strBase64)
        {
            // コンポーネント初期化
            this.InitializeComponent();

            // 各種設定
            this.InitializedWindow = true;
            // A null or empty string falls back to the default icon, as in the parameterless
            // constructor.
            this.ImageBase64 = strBase64;
        }

        /// <summary>
        /// ハイライトスライダー値変更イベント
        /// </summary>
        private void sliderPolygonSpecular_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Empty arguments are sent; subscribers read the new value through ModelSpecular or
            // from the sender.
            this.OnSpecularSliderValueChanged(EventArgs.Empty);
        }

        /// <summary>
        /// 不透明度スライダー値変更イベント
        /// </summary>
        private void sliderPolygonOpacity_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            this.OnOpacitySliderValueChanged(EventArgs.Empty);
        }

        /// <summary>
        /// 単位・軸変更イベント
        /// </summary>
        private void comboboxImportUnitAxis_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection events raised during InitializeComponent arrive before this flag is set,
            // and are dropped so the owner receives no half-initialized unit and axis.
            if (this.InitializedWindow == false)
            {
                return; //初期化未完了
            }

            //イベント送信
            EventUnitAxisArgs args = new EventUnitAxisArgs();
            // The combobox index is converted to the enum member with that numeric value, so item
            // order must match the enum values. For example, index 2 becomes the member whose
            // value is 2, and no selection (-1) becomes -1.
            args.Unit = (ImportUnit)Enum.ToObject(typeof(ImportUnit), this.comboboxImportUnit.SelectedIndex);
            args.Axis = (ImportAxis)Enum.ToObject(typeof(ImportAxis), this.comboboxImportAxis.SelectedIndex);
            this.OnModelUnitAxisChanged(args);
        }

        /// <summary>
        /// ウィンドウクローズ
        /// </summary>
        private void Window_Closed(object sender, EventArgs e)
        {
            //スクリーンショットウィンドウが開いたままなら閉じる
            if (this.m_CaptureWindow != null)
            {
                // The capture frame is closed first, so it is gone by the time subscribers receive
                // WindowClosed.
                this.m_CaptureWindow.Close();
            }

            //イベント送信
            this.OnWindowClosed(EventArgs.Empty);
        }

        /// <summary>
        /// OKボタンクリック
        /// </summary>
        private void OKButtton_Clicked(object sender, RoutedEventArgs e)
        {
            //スクリーンショットウィンドウが開いてる間は無効
            if (this.m_CaptureWindow == null)
            {
                //ユーザ入力値チェック
                string err_msg = "";
                // err_ctrl is assigned only together with err_msg, so a non-empty message
                // guarantees a control to focus.
                TextBox err_ctrl = null;
                float weight = 0;
                float price = 0;
                // The checks run in order and only the first failure is reported. A name of only
                // whitespace counts as empty.
                if (this.textboxPolygonName.Text.Trim() == "")
                {
                    err_msg = String.Format(Properties.Resources.MainWindowStandardmsgEmptyInput
                        , this.labelPolygonName.Content.ToString());
                    err_ctrl = this.textboxPolygonName;
                }
                else if ((!float.TryParse(this.textboxPolygonWeight.Text, out weight)) || weight < 0)
                {
                    // Weight must parse as a float and be zero or more. For example, "-1" or "1x"
                    // fails here, while "" also fails because TryParse rejects it.
                    err_msg = String.Format(Properties.Resources.MainWindowStandardmsgIncorectInt2
                        , this.labelPolygonWeight.Content.ToString());
                    err_ctrl = this.textboxPolygonWeight;
                }
                else if ((!float.TryParse(this.textboxPolygonPrice.Text, out price)) || price < 0)
                {
                    err_msg = String.Format(Properties.Resources.MainWindowStandardmsgIncorectInt2
                            , this.labelPolygonPrice.Content.ToString());
                    err_ctrl = this.textboxPolygonPrice;
                }
                else if (this.TextboxRemarksPolygon.Text.Trim() != "")
                {
                    // Because this is the last branch of the else-if chain, trailing whitespace is
                    // trimmed from the remarks only when name, weight and price all passed.
                    // Leading whitespace is kept.
                    this.ModelRemarks = this.TextboxRemarksPolygon.Text.TrimEnd();
                }

                //入力異常ウィンドウを表示
                if (err_msg != "")
                {
                    // The offending text box is focused and its whole text selected before the
                    // warning appears, so the user can retype at once.
                    err_ctrl.Focus();
                    err_ctrl.SelectionStart = 0;
                    err_ctrl.SelectionLength = err_ctrl.Text.Length;
                    CustomMessageBox.Show(this, err_msg
                        , Properties.Resources.mainmsgTtlConf
                        , MessageBoxButton.OK
                        , MessageBoxImage.Warning
                        );

                    return;   //入力異常なら終了
                }

                //イベント送信
                this.OnModelOkClicked(EventArgs.Empty);

                //終了
                this.Close();
            }
        }

        /// <summary>
        /// キャンセルボタンクリック
        /// </summary>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            //スクリーンショットウィンドウが開いてる間は無効
            if (this.m_CaptureWindow == null)
            {
                //イベント送信
                this.OnModelCancelClicked(EventArgs.Empty);

                //終了
                this.Close();
            }
        }

        private void menuItemPolygonColorGallary_Click(object sender, RoutedEventArgs e)
        {
            // The picker opens modally, seeded with the current button color. The color and the
            // ModelColorChanged event change only when the picker returns true.
            ColorPickerWindow colorpickerWindow = new ColorPickerWindow();       //ギャラリー
            SolidColorBrush modelColor = this.buttonPolygonColor.Background as SolidColorBrush; //モデルの色
            colorpickerWindow.Owner = this;
            colorpickerWindow.SelectColor = modelColor.Color;       //ギャラリーから色を選択
            if (colorpickerWindow.ShowDialog() == true)
            {
                this.buttonPolygonColor.Background = new SolidColorBrush(colorpickerWindow.SelectColor);
                this.OnModelColorChanged(EventArgs.Empty);
            }
        }

        private void buttonPolygonImageSelect_Click(object sender, RoutedEventArgs e)
        {
            // The dialog's return value is ignored. Cancelling leaves FileName empty, which the
            // check below treats as "no file".
            System.Windows.Forms.OpenFileDialog open_dialog = new System.Windows.Forms.OpenFileDialog();
            open_dialog.Filter = Properties.Resources.maindlgFilterOpenImage;
            open_dialog.ShowDialog();
            if (open_dialog.FileName == "")
            {
                return;
            }

            _2xPartsModelImageManager inport_img
                        = new _2xPartsModelImageManager(open_dialog.FileName, ModelListItemType.eTypePolygonInport);
            this.imagePolygonIcon.Source = inport_img.GetImageSource();
            // The field is written directly, skipping the ImageBase64 setter, because the icon
            // source was already built from this manager.
            this.m_ImageBase64 = inport_img.CompressedBase64Data;
        }

        private void buttonPolygonImageDelete_Click(object sender, RoutedEventArgs e)
        {
            // Going through the setter resets the icon to the default and clears the stored data
            // in one step.
            this.ImageBase64 = "";
        }

        private void buttonPolygonImageCapture_Click(object sender, RoutedEventArgs e)
        {
            //スクリーンショットウィンドウ
            this.m_CaptureWindow = new CaptureFrame();
            this.m_CaptureWindow.Topmost = true;
            // The frame is owned by this window's owner, not by this window, and stays above other
            // windows because of Topmost.
            this.m_CaptureWindow.Owner = this.Owner;
            // The frame is centered horizontally on CaptureLocation, with its bottom edge 20 units
            // below it. For example, a 300×200 frame at location (500,400) gets Left 350 and Top
            // 220.
            this.m_CaptureWindow.Left = this.CaptureLocation.X - this.m_CaptureWindow.Width / 2;
            this.m_CaptureWindow.Top = this.CaptureLocation.Y - this.m_CaptureWindow.Height + 20;
            // Both handlers are attached before Show, so no capture or close from the frame is
            // missed.
            this.m_CaptureWindow.CaptureExecute += new EventHandler<EventArgs>(this.CaptureWindow_CaptureExecute);
            this.m_CaptureWindow.WindowClosed += new EventHandler<EventArgs>(this.CaptureWindow_WindowClosed);

            //キャプチャウィンドウを閉じたときはCaptureWindow_WindowClosedのイベントメソッドを実行する。
            this.m_CaptureWindow.Show();

            //イベント送信
            this.OnModelCaptureStarted(EventArgs.Empty);

            //スクリーンショット中は操作を無効にする
            buttonPolygonImageCapture.IsEnabled = false;
            // Image and dialog buttons stay disabled until a capture runs or the frame closes. OK
            // and Cancel also check m_CaptureWindow themselves.
            buttonPolygonImageSelect.IsEnabled = false;
            buttonPolygonImageDelete.IsEnabled = false;
            ButtonOk.IsEnabled = false;
            ButtonCancel.IsEnabled = false;
        }

        /// <summary>
        /// スクリーンショット実行
        /// </summary>
        private void CaptureWindow_CaptureExecute(object sender, EventArgs e)
        {
            //画面サイズを取得
            CaptureFrame window = sender as CaptureFrame;
            if (window != null)
            {
                // The frame's native handle is used for the window-rectangle lookup.
                var handle = new WindowInteropHelper(window).Handle;

                // The device context is released at the end of this block and is not otherwise
                // used; only the rectangle feeds the result.
                IntPtr hWnd = GetWindowDC(handle);
                RECT r = new RECT();
                GetWindowRect(handle, ref r);

                //Frame内が出力されるように調整
                double left = r.left + 5 * DpiScale.X;
                // The fixed offsets of 5 and 40 logical units are scaled to pixels to skip the
                // frame's border and top area. For example, DpiScale (1.5,1.5) with r.left 100 and
                // r.top 200 gives left 107.5 and top 260.
                double top = r.top + 40 * DpiScale.Y;
                ReleaseDC(handle, hWnd);

                //イベント送信
                EventCaptureArgs args = new EventCaptureArgs();
                // The captured area is 256×128 logical units converted to pixels: at DpiScale 1.5
                // it is 384×192.
                args.CaptureRect = new Rect(left, top, 256 * DpiScale.X, 128 * DpiScale.Y);
                this.OnModelCaptureExecute(args);


                // Buttons are re-enabled after each capture, but m_CaptureWindow is still set, so
                // OK and Cancel stay ignored until the frame closes.
                buttonPolygonImageCapture.IsEnabled = true;
                buttonPolygonImageSelect.IsEnabled = true;
                buttonPolygonImageDelete.IsEnabled = true;
                ButtonOk.IsEnabled = true;
                ButtonCancel.IsEnabled = true;
            }
        }

        /// <summary>
        /// スクリーンショットウィンドウクローズ
        /// </summary>
        private void CaptureWindow_WindowClosed(object sender, EventArgs e)
        {
            //イベント送信
            this.OnModelCaptureEnded(EventArgs.Empty);

            //参照解除
            this.m_CaptureWindow = null;

            // Clearing m_CaptureWindow above is what lets OK and Cancel work again.
            buttonPolygonImageCapture.IsEnabled = true;
            buttonPolygonImageSelect.IsEnabled = true;
            buttonPolygonImageDelete.IsEnabled = true;
            ButtonOk.IsEnabled = true;
            ButtonCancel.IsEnabled = true;
        }

        private void textBoxStandard_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            TextBox tbox = sender as TextBox;
            if (tbox != null)
            {
                // Hovering over a text box moves keyboard focus into it.
                tbox.Focus();
            }
        }

        /// <summary>
        /// テキストボックスのフィーカステーキスト全選択
        /// </summary>
        private void textBoxStandard_GotFocus(object sender, RoutedEventArgs e)
        {
            //テキスト全選択
            TextBox tbox = sender as TextBox;
            if (tbox != null)
            {
                // Selecting all text means typing replaces the whole current value.
                tbox.SelectAll();
            }
        }

        /// <summary>
        /// テキストボックスのエンターなら、次のフィールドにフォーカス移動
        /// </summary>
        private void textBoxStandard_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Enter moves focus to the next element in tab order. Marking the event handled stops
            // the text box from processing the key itself.
            if (e.Key == System.Windows.Input.Key.Return)
            {
                UIElement elem = sender as UIElement;
                if (elem != null)
                {
                    elem.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// 新規追加ウィンドウの、ジャンル新規作成のドロップダウンの選択が変更された時に実行されるメソッド
        /// </summary>
        private void comboboxPolygonGenre_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox combobox = sender as ComboBox;
            // Only the special new-genre item opens the dialog. Selecting any other item,
            // including the one inserted below, passes straight through.
            if ((combobox != null) && (String)combobox.SelectedItem == Properties.Resources.mainPartsAddComboItemnewgenre)
            {
                GenreInputWindow g = new GenreInputWindow();
                g.Owner = this;
                g.SidePanelChildren = m_sPanelChildren;
                g.Initialize();
                if (g.ShowDialog() == true)
                {
                    //結果
                    string s = g.GenreName;
                    int i = 0;

                    //追加位置を取得
                    foreach (object item in combobox.Items)
                    {
                        // The insertion index is the position of the first Separator, or the item
                        // count if there is none. For example, items [A, B, Separator, New] give i
                        // = 2.
                        if (item is Separator)
                        {
                            break;
                        }
                        i++;
                    }

                    // An empty genre name inserts nothing and leaves the new-genre item selected.
                    if (0 < s.Length)
                    {
                        combobox.Items.Insert(i, s);
                        // Selecting the inserted name re-enters this handler, but since it is not
                        // the new-genre item, no second dialog opens.
                        combobox.SelectedIndex = i;
                    }
                }
                else
                {
                    // Cancelling the dialog moves the selection back to the first item.
                    combobox.SelectedIndex = 0;  //未選択に戻す
                }
            }
        }

        /// <summary>
        /// 名前欄・重量欄・価格欄の入力文字を監視するイベントメソッド
        /// </summary>
        private void Polygon_TextValuechanged(object sender, RoutedEventArgs e)
        {
            // Every text change in the name, weight and price boxes is reported to the owner, with
            // the window as sender.
            this.OnValueChanged(this, e);
        }
    }
}
