/*
 * Displays a comment text block and handles its in-place editing. textCommnet_Edited hides the
 * control and places a TextBox on a given Canvas at the position found by GetLocation. Typing
 * previews the text in the text block; losing focus commits it, and Escape restores the last
 * committed text. In both cases the TextBox is removed, the control is shown again and the Editing
 * flag is cleared. IsSelected switches the background between two theme brushes, and PrintedColor
 * sets fixed colours.
 */
using caDiy3D.Properties;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace caDiy3D
{
    /// <summary>
    /// CutBaseComment.xaml の相互作用ロジック
    /// </summary>
    public partial class CutBaseComment : UserControl
    {
        //コメント
        private string m_CommentText;
        public string CommentText
        {
            get
            {
                return m_CommentText;
            }
            set
            {
                m_CommentText = value;
                textBlockComment.Text = m_CommentText;
            }
        }

        //編集中か
        private bool m_CommentEditing;
        /// <summary>
        /// True only from textCommnet_Edited until the edit is committed on focus loss or cancelled
        /// with Escape.
        /// </summary>
        public bool Editing
        {
            get
            {
                return m_CommentEditing;
            }
        }

        //選択
        private bool m_IsSelected;
        public bool IsSelected
        {
            get
            {
                return m_IsSelected;
            }
            set
            {
                m_IsSelected = value;
                if (m_IsSelected)
                {
                    // Brushes are looked up by resource key from this control upward; a missing
                    // key makes FindResource throw.
                    this.Background = (SolidColorBrush)this.FindResource("MaterialDesignSelection");
                }
                else
                {
                    this.Background = (SolidColorBrush)this.FindResource("MaterialDesignPaper");
                }
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CutBaseComment()
        {
            InitializeComponent();
            // A new comment starts with the localized placeholder text from the resources.
            m_CommentText = caDiy3D.Properties.Resources.CutBaseCommentAddComment;
            textBlockComment.Text = m_CommentText;
            m_CommentEditing = false;
        }

        /// <summary>
        /// コピー コンストラクタ
        /// </summary>
        public CutBaseComment(CutBaseComment copy)
        {
            InitializeComponent();
            // Copies only the text; selection, colours and edit state are not carried over, and
            // editing starts off.
            m_CommentText = copy.m_CommentText;
            textBlockComment.Text = m_CommentText;
            m_CommentEditing = false;
        }

        public void PrintedColor()
        {
            // Fixed white background and dark grey text, independent of the theme brushes that
            // IsSelected uses.
            this.Background = Brushes.White;
            this.Foreground = new SolidColorBrush(Color.FromArgb(255, 68, 68, 68));
        }

        /// <summary>
        /// コメント編集開始
        /// </summary>
        public void textCommnet_Edited(Canvas canvas)
        {
            TextBox textBox = new TextBox();
            textBox.Name = "commentTextBox";
            textBox.Text = m_CommentText;
            textBox.FontSize = textBlockComment.FontSize;
            textBox.AcceptsReturn = true;
            // Hidden rather than collapsed, so the control keeps its layout space while the
            // TextBox is placed at its location.
            this.Visibility = Visibility.Hidden;
            textBox.TextChanged += textBox_TextChanged;
            textBox.KeyDown += textBox_KeyDown;
            textBox.LostFocus += textBox_LostFocus;
            textBox.Background = (SolidColorBrush)this.FindResource("MaterialDesignPaper");
            // GetLocation measures from the StackPanel parent, and that offset is used directly as
            // canvas coordinates; the box is placed 5 units higher.
            Point point = GetLocation();
            Canvas.SetLeft(textBox, point.X);
            Canvas.SetTop(textBox, point.Y - 5);
            canvas.Children.Add(textBox);
            textBox.Focus();
            m_CommentEditing = true;
        }

        /// <summary>
        /// コメント編集TextBoxのTextChangeイベントハンドラ
        /// </summary>
        private void textBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            // This is a preview only: m_CommentText is not changed until focus is lost, so Escape
            // can still restore it.
            textBlockComment.Text = textBox.Text;
        }

        /// <summary>
        /// コメント編集TextBoxのLostFocusイベントハンドラ
        /// </summary>
        public void textBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            // If the box is no longer in a Canvas, as after Escape has removed it, nothing is
            // committed, so a cancelled edit keeps the old text.
            Canvas canvas = textBox.Parent as Canvas;
            if (null != canvas)
            {
                m_CommentText = textBox.Text;
                textBlockComment.Text = m_CommentText;

                canvas.Children.Remove(textBox);
                m_CommentEditing = false;
                this.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// コメント編集TextBoxのキー入力イベントハンドラ
        /// </summary>
        public void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            Canvas canvas = textBox.Parent as Canvas;
            // Other keys, including Enter, which adds a new line because AcceptsReturn is set, are
            // left to the TextBox.
            if (e.Key == Key.Escape)
            {
                canvas.Children.Remove(textBox);
                textBlockComment.Text = m_CommentText;
                m_CommentEditing = false;
                this.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// コントロールのキャンバス(親)からの相対座標を取得する
        /// </summary>
        public Point GetLocation()
        {
            Point pt = new Point();
            StackPanel parent = this.Parent as StackPanel;
            if (null != parent)
            {
                // PointToScreen gives device pixels, so both points are divided by the DPI scale
                // factor before subtracting; e.g. at a scale of 1.5, a 150-pixel gap becomes 100
                // units.
                Point scaleFactor = caDiy3D._2xUtility.GetDpiScaleFactor(this);
                Point globalPoint = this.PointToScreen(new Point(0, 0));
                Point parentPoint = parent.PointToScreen(new Point(0, 0));

                globalPoint.X = globalPoint.X / scaleFactor.X;
                globalPoint.Y = globalPoint.Y / scaleFactor.Y;
                parentPoint.X = parentPoint.X / scaleFactor.X;
                parentPoint.Y = parentPoint.Y / scaleFactor.Y;

                pt.X = globalPoint.X - parentPoint.X;
                pt.Y = globalPoint.Y - parentPoint.Y;
            }

            // Stays (0,0) when the parent is not a StackPanel.
            return pt;
        }
    }
}
