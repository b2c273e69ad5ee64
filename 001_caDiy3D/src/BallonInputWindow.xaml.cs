/*
 * Shows a small numeric input box whose height follows the measured height of the digits at the
 * current DPI, and turns its keys and focus loss into events for the owner. The constructor picks
 * a dark or light translucent background from settings, and the owner then calls SetDpiScale,
 * which rescales the font and resizes the window. Typed text is filtered to digits, arithmetic
 * signs, dots and newlines.
 */
using Microsoft.Win32;
using Net3dBool;
using OpenTK;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Brush = System.Windows.Media.Brush;
using Brushes = System.Drawing.Brushes;
using Color = System.Drawing.Color;
using DragDropEffects = System.Windows.DragDropEffects;
using FontFamily = System.Drawing.FontFamily;
using Point = System.Windows.Point;
using Size = System.Drawing.Size;
using TextAlignment = System.Windows.TextAlignment;

namespace caDiy3D
{
    public partial class BallonInputWindow : Window
    {
        #region class_property

        private Bitmap m_DrawBmp;

        private Font m_Font;
        private Point m_DpiScale;
        private Brush m_TextBoxNum_Background;

        public Brush TextBoxNum_Background
        {
            get => m_TextBoxNum_Background;
            set
            {
                m_TextBoxNum_Background = value;
                // The setter pushes the brush straight to textBoxNum, so it can only be used once
                // InitializeComponent has created the box.
                textBoxNum.Background = m_TextBoxNum_Background;
            }
        }


        public event EventHandler<EventArgs> CommentChanged;

        protected virtual void OnCommentChanged( EventArgs e)
        {
            CommentChanged?.Invoke(this, e);
        }

        public event EventHandler<EventArgs> EnterKeyDown;

        protected virtual void OnEnterKeyDown(EventArgs e)
        {
            EnterKeyDown?.Invoke(this, e);
        }

        public event EventHandler<EventArgs> EscapeKeyDown;

        protected virtual void OnEscapeKeyDown( EventArgs e)
        {
            EscapeKeyDown?.Invoke(this, e);
        }

        public event EventHandler<EventArgs> TextBoxLostFocus;

        protected virtual void OnLostFocus(EventArgs e)
        {
            TextBoxLostFocus?.Invoke(this, e);
        }

        #endregion

        public BallonInputWindow()
        {
            InitializeComponent();

            m_DrawBmp = new Bitmap(100, 100);

            m_TextBoxNum_Background = (Brush)new BrushConverter().ConvertFrom("#ddffffff");

            var xSettings = new _2xSettings();
            xSettings.LoadFromXmlFile();
            // Settings are loaded first so that IsDark on the shared Instance decides between a
            // translucent dark (#dd333333) and a translucent white background.
            if (_2xSettings.Instance.IsDark)
            {
                TextBoxNum_Background = (Brush)new BrushConverter().ConvertFrom("#dd333333");
            }
            else
            {
                TextBoxNum_Background = (Brush)new BrushConverter().ConvertFrom("#ddffffff");
            }
        }

        public void SetDpiScale(Point dpi_scale)
        {
            m_DpiScale = dpi_scale;


            // The box's current FontSize is divided by the vertical scale and truncated, e.g. 15
            // at scale 1.25 gives 12; each call divides the current size again, and the same
            // number becomes the point size of the GDI font used for measuring.
            var fontSize = (int)(textBoxNum.FontSize / m_DpiScale.Y);
            m_Font = new Font("Meiryo UI", fontSize, GraphicsUnit.Point);
            textBoxNum.FontSize = fontSize;
            SetWindowSize();
        }


        private void textBoxNum_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        //入力文字からラベルの大きさを算出し、ウィンドウサイズを調整する
        private void SetWindowSize()
        {
            if (m_DrawBmp == null) return; //Bitmapがなければメソッドを抜ける

            Graphics g = Graphics.FromImage(m_DrawBmp);
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias; //グラフィックのテキストレンダリングモードを指定

            //StringFormatクラスの汎用的なタイポグラフィック属性の表すコピーを取得
            using (StringFormat sf = (StringFormat)StringFormat.GenericTypographic.Clone())
            {
                // The tallest of the ten digits sets the height, so any digit typed fits; starting
                // from float.MinValue lets the first measurement replace the start value.
                float maxWidth = float.MinValue, maxHeight = float.MinValue;
                SizeF textSize = new SizeF();
                for (int i = 0; i < 10; i++)  //数字0~9
                {
                    textSize = g.MeasureString(i.ToString(), m_Font, 1000, sf); //表示文字の大きさを測る
                    maxWidth = maxWidth < textSize.Width ? textSize.Width : maxWidth;
                    maxHeight = maxHeight < textSize.Height ? textSize.Height : maxHeight;
                }

                //ウィンドウサイズ
                this.Width = (float)(this.Width / m_DpiScale.X);
                // The tallest digit height is divided by the vertical scale, e.g. 20 at scale 1.25
                // gives a window 16 units high.
                this.Height = (float)(maxHeight / m_DpiScale.Y);
            }
        }

        private void Window_Deactivated(object sender, EventArgs e)
        {

        }

        private void textBoxNum_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Return and Escape raise events, each its own; other keys pass through.
            if (sender is TextBox)
            {
                if (e.Key == Key.Return)
                {
                    OnEnterKeyDown(new EventArgs());
                }
                else if(e.Key == Key.Escape)
                {
                    OnEscapeKeyDown(new EventArgs());
                }
            }

        }

        private void textBoxNum_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Setting Handled blocks the typed text when it holds any character other than a
            // digit, +, -, *, /, . or newline, or when it starts with a newline, e.g. "7" passes
            // while "a" and a lone newline are dropped.
            e.Handled = new Regex(@"[^-+*/.0-9\n]|^\n").IsMatch(e.Text);
        }

        private void textBoxNum_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            OnLostFocus(new EventArgs());
        }
    }

}
