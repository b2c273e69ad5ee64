/*
 * Shows a small text-entry window for the text of a comment or picture object, chosen by
 * ModelType. Each edit resizes the window to fit the measured text and writes the character count
 * and its limit to the main window's status bar. Losing activation, or pressing Ctrl+Enter, copies
 * non-empty text into the matching object, calls its ResetText and raises CommentChanged. Escape
 * hides the window without that copy. The handlers read ModelType, the Comment and Picture objects
 * and the DPI scale each time they run, so these should be set before the window is shown.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using OpenTK;
using caDiy3D;
using caDiy3D.Properties;

namespace caDiy3D
{
    /// <summary>
    /// CommentInputWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class CommentInputWindow : Window
    {
        /// <summary>
        /// Per-type limits on visible characters; line breaks are not counted against them (see
        /// SetMessage).
        /// </summary>
        public const int COMMENT_TEXT_MAX_LENGTH = 300;
        public const int PICTURE_TEXT_MAX_LENGTH = 300;

        /// <summary>
        /// Used only as a surface for measuring text in textBoxComment_TextChanged; nothing in this
        /// window draws it.
        /// </summary>
        private System.Drawing.Bitmap m_DrawBmp;
        private Font m_Font;
        /// <summary>
        /// Scale that measured text sizes are divided by; it stays 1,1 until SetDpiScale is called.
        /// </summary>
        private System.Windows.Point m_DpiScale;
        private ModelType m_ModelType;
        private _2xComment m_Comment;
        private _2xPicture m_Picture;
        private System.Windows.Media.Brush m_CommentForeground;

        public ModelType ModelType
        {
            get { return m_ModelType; }
            set { m_ModelType = value; }
        }

        public _2xComment Comment
        {
            get { return m_Comment; }
            set { m_Comment = value; }
        }

        public _2xPicture Picture
        {
            get { return m_Picture; }
            set { m_Picture = value; }
        }

        /// <summary>
        /// コメント文色
        /// </summary>
        public System.Windows.Media.Brush CommentForeground
        {
            get { return m_CommentForeground; }
            // Applies the brush to the text box immediately, as well as storing it.
            set
            {
                m_CommentForeground = value;
                this.textBoxComment.Foreground = m_CommentForeground;
            }
        }

        public event EventHandler<EventArgs> CommentChanged;
        protected virtual void OnCommentChanged(EventArgs e)
        {
            // Copying the delegate first keeps the null check and the call on the same handler
            // list, even if a handler unsubscribes in between.
            EventHandler<EventArgs> handler = CommentChanged;
            if(handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CommentInputWindow()
        {
            InitializeComponent();

            m_Comment = new _2xComment();
            m_Picture = new _2xPicture();
            m_ModelType = ModelType.eModelTypeComment;
            // Sized from the Width and Height the window has after InitializeComponent.
            m_DrawBmp = new Bitmap((int)this.Width, (int)this.Height);
            m_CommentForeground = (System.Windows.Media.Brush)new BrushConverter().ConvertFrom("#ff000000");
            m_Font = new Font("Meiryo UI", 14f, System.Drawing.GraphicsUnit.Point);
            m_DpiScale = new System.Windows.Point(1.0, 1.0);

            // Loads settings from the XML file, then replaces the default brush: white text when
            // _2xSettings.Instance reports IsDark, black otherwise.
            _2xSettings settings = new _2xSettings();
            settings.LoadFromXmlFile();
            if (_2xSettings.Instance.IsDark)
            {
                CommentForeground = new SolidColorBrush(Colors.White);
            }
            else
            {
                CommentForeground = new SolidColorBrush(Colors.Black);
            }
        }

        /// <summary>
        /// DPI表示倍率設定
        /// </summary>
        /// <param name="dpi_scale">DPI表示倍率</param>
        public void SetDpiScale(System.Windows.Point dpi_scale)
        {
            m_DpiScale = dpi_scale;
        }

        /// <summary>
        /// テキスト変更イベント
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void textBoxComment_TextChanged(object sender, TextChangedEventArgs e)
        {
            if(m_DrawBmp == null)
            {
                return;
            }

            Graphics g;
            g = Graphics.FromImage(m_DrawBmp);
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

            using (var sf = new StringFormat(StringFormat.GenericTypographic))
            {
                float width = 0;
                float height = 0;
                // The width of "AA", and its height plus 30, are added as padding, and each sum is
                // divided by the DPI scale; e.g. text 300 wide plus padding 20 at scale 1.25 gives
                // a width of 256.
                var TwoWordSize = g.MeasureString("AA", m_Font, 1000, sf);
                var commentsize = g.MeasureString(this.textBoxComment.Text, m_Font, 1000, sf);

                // Empty text measures 0, so width and height stay 0 and the minimum below applies.
                if (commentsize.Width != 0)
                {
                    width = (float)((commentsize.Width + TwoWordSize.Width) / m_DpiScale.X);
                }
                if (commentsize.Height != 0)
                {
                    height = (float)((commentsize.Height + TwoWordSize.Height + 30) / m_DpiScale.Y);
                }

                // The window never shrinks below 175 by 75.
                this.Width = (width > 175 ? width : 175);
                this.Height = (height > 75 ? height : 75);
            }

            // メッセージ区表示
            SetMessage();
        }

        /// <summary>
        /// メッセージを表示する
        /// </summary>
        private void SetMessage()
        {
            string removedText = this.textBoxComment.Text.Replace("\r\n", "");
            removedText = removedText.Replace("\n", "");
            // Counts line-break characters: "ab\r\ncd" has length 6, or 4 without breaks, giving
            // 2. That count is added to MaxLength so line breaks do not use up the limit.
            int textNum = this.textBoxComment.Text.Length - removedText.Length;
            int maxNum = 0;

            // Any other ModelType leaves the limit at 0.
            switch (m_ModelType)
            {
                case ModelType.eModelTypeComment:
                    maxNum = COMMENT_TEXT_MAX_LENGTH;
                    break;
                case ModelType.eModelTypePicture:
                    maxNum = PICTURE_TEXT_MAX_LENGTH;
                    break;
            }
            this.textBoxComment.MaxLength = textNum + maxNum;

            // Falls back to the first open window when MainWindow is not a MainWindow; if neither
            // one is, this window closes instead of writing a status message.
            MainWindow main = Application.Current.MainWindow as MainWindow;
            if (main == null)
            {
                main = Application.Current.Windows[0] as MainWindow;
            }
            if (main == null)
            {
                this.Close();
                return;
            }
            main.StatusBarText1.Text = String.Format(Properties.Resources.CommentInputWindowLblInfo, removedText.Length, maxNum);
        }

        /// <summary>
        /// Losing activation, e.g. by clicking elsewhere, commits the text in the same way as
        /// Ctrl+Enter. Empty text is not written, so the stored text is kept and no event is
        /// raised. Afterwards the box is cleared.
        /// </summary>
        private void Window_Deactivated(object sender, EventArgs e)
        {
            if (this.textBoxComment.Text.Length > 0)
            {
                switch (m_ModelType)
                {
                    case ModelType.eModelTypeComment:
                        m_Comment.CommentText = this.textBoxComment.Text;
                        m_Comment.ResetText();
                        break;
                    case ModelType.eModelTypePicture:
                        m_Picture.CommentText = this.textBoxComment.Text;
                        m_Picture.ResetText();
                        break;
                }

                OnCommentChanged(new EventArgs());
            }

            this.Visibility = Visibility.Hidden;
            this.textBoxComment.Text = "";
        }

        private void textBoxComment_KeyDown(object sender, KeyEventArgs e)
        {
            // The Ctrl state comes from Windows Forms' Control.ModifierKeys, which reports the
            // keyboard's current modifier state.
            if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) == System.Windows.Forms.Keys.Control &&
                (e.Key == Key.Return))
            {
                if(this.textBoxComment.Text.Length > 0)
                {
                    switch (m_ModelType)
                    {
                        case ModelType.eModelTypeComment:
                            m_Comment.CommentText = this.textBoxComment.Text;
                            m_Comment.ResetText();
                            break;
                        case ModelType.eModelTypePicture:
                            m_Picture.CommentText = this.textBoxComment.Text;
                            m_Picture.ResetText();
                            break;
                    }

                    OnCommentChanged(new EventArgs());
                }

                this.Visibility = Visibility.Hidden;
                this.textBoxComment.Text = "";
            }

            // Escape puts the stored text back into the box and then clears it, so nothing is
            // written to the object and CommentChanged is not raised here.
            if (e.Key == Key.Escape)
            {
                switch (m_ModelType)
                {
                    case ModelType.eModelTypeComment:
                        this.textBoxComment.Text = m_Comment.CommentText;
                        break;
                    case ModelType.eModelTypePicture:
                        this.textBoxComment.Text = m_Picture.CommentText;
                        break;
                }

                this.Visibility = Visibility.Hidden;
                this.textBoxComment.Text = "";
            }
        }

        private void Window_Activated(object sender, EventArgs e)
        {
            // With all text selected, typing replaces whatever the box already holds.
            this.textBoxComment.SelectAll();
            this.textBoxComment.Focus();

            // メッセージを表示する
            SetMessage();
        }
    }
}
