using MahApps.Metro.Controls;
using System;
using System.IO;
using System.IO.Compression;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace caDiy3D
{
    /// <summary>
    /// 塗料（名前・色・つや・テクスチャ・商品情報）の登録と変更
    /// </summary>
    public partial class PaintsEditWindow : MetroWindow
    {
        private Color m_PaintColor = Colors.White;
        private int m_PaintTextureID = -1;
        private int[] m_ArrayPaintTextureID = new int[0];
        private int[] m_ArrayTextureID = new int[0];

        public string PaintName
        {
            get { return textBoxName.Text; }
            set { textBoxName.Text = value; }
        }

        public Color PaintColor
        {
            get { return m_PaintColor; }
            set
            {
                m_PaintColor = value;
                buttonColor.Background = new SolidColorBrush(value);
            }
        }

        public double PaintSpecular
        {
            get { return sliderSpecular.Value; }
            set { sliderSpecular.Value = value; }
        }

        public string PaintMaker
        {
            get { return comboBoxMaker.Text; }
            set { comboBoxMaker.Text = value; }
        }

        public string PaintBrand
        {
            get { return textBoxBrand.Text; }
            set { textBoxBrand.Text = value; }
        }

        public string PaintURL
        {
            get { return textBoxURL.Text; }
            set { textBoxURL.Text = value; }
        }

        /// <summary>
        /// 商品画像（画像ファイルを Deflate 圧縮した Base64）。表示は ProductImage。
        /// </summary>
        public string PaintImage { get; set; }

        public string PaintInfo
        {
            get { return textBoxInfo.Text; }
            set { textBoxInfo.Text = value; }
        }

        /// <summary>
        /// テクスチャの ID（-1 はテクスチャなし）
        /// </summary>
        public int PaintTextureID
        {
            get { return m_PaintTextureID; }
            set
            {
                m_PaintTextureID = value;
                refreshTextureList();
            }
        }

        // 塗装用テクスチャの ID
        public int[] ArrayPaintTextureID
        {
            get { return m_ArrayPaintTextureID; }
            set
            {
                // null is stored as an empty array so the list rebuild can loop without checks.
                m_ArrayPaintTextureID = value ?? new int[0];
                refreshTextureList();
            }
        }

        // 木材テクスチャの ID
        public int[] ArrayTextureID
        {
            get { return m_ArrayTextureID; }
            set
            {
                m_ArrayTextureID = value ?? new int[0];
                refreshTextureList();
            }
        }

        public PaintsEditWindow(PaintsEditWindowMode mode)
        {
            InitializeComponent();
            buttonOk.Content = (mode == PaintsEditWindowMode.e_PAINT_EDIT_NEW) ? Properties.Resources.PaintsEditWindow_Regist : Properties.Resources.PaintsEditWindow_Update;
            // Assigned through the property only to paint the button with the initial white.
            PaintColor = m_PaintColor;
            refreshTextureList();
        }

        public void AddMekerName(string maker)
        {
            // Empty names and duplicates are not added.
            if (!string.IsNullOrEmpty(maker) && !comboBoxMaker.Items.Contains(maker))
            {
                comboBoxMaker.Items.Add(maker);
            }
        }

        // テクスチャの選択肢（なし・塗装用・木材）を作り、今の ID を選ぶ。読み込まれていない（-1）ものは出さない。
        private void refreshTextureList()
        {
            int id = m_PaintTextureID;
            comboBoxTexture.Items.Clear();
            comboBoxTexture.Items.Add(new ComboBoxItem { Content = Properties.Resources.PaintsEditWindow_TextureItemNo, Tag = -1 });
            for (int i = 0; i < m_ArrayPaintTextureID.Length; i++)
            {
                if (m_ArrayPaintTextureID[i] != -1)
                    comboBoxTexture.Items.Add(new ComboBoxItem { Content = Properties.Resources.PaintsEditWindow_TextureItemFill + (i + 1), Tag = m_ArrayPaintTextureID[i] });
            }
            for (int i = 0; i < m_ArrayTextureID.Length; i++)
            {
                if (m_ArrayTextureID[i] != -1)
                    comboBoxTexture.Items.Add(new ComboBoxItem { Content = Properties.Resources.PaintsEditWindow_TextureItemImg + (i + 1), Tag = m_ArrayTextureID[i] });
            }
            // No break: if two entries share an ID, the last one is selected.
            foreach (ComboBoxItem item in comboBoxTexture.Items)
            {
                if ((int)item.Tag == id)
                {
                    comboBoxTexture.SelectedItem = item;
                }
            }
            // The ID is kept even when no item matches and nothing is selected, so an ID set
            // before the texture arrays is selected once they arrive.
            m_PaintTextureID = id;
        }

        private void comboBoxTexture_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem item = comboBoxTexture.SelectedItem as ComboBoxItem;
            if (item != null)
            {
                // A null selection, as while the list is being cleared, keeps the current ID.
                m_PaintTextureID = (int)item.Tag;
            }
        }

        private void buttonColor_Click(object sender, RoutedEventArgs e)
        {
            ColorPickerWindow picker = new ColorPickerWindow();
            picker.Owner = this;
            picker.SelectColor = m_PaintColor;
            if (picker.ShowDialog() == true)
            {
                PaintColor = picker.SelectColor;
            }
        }

        // 商品画像を選ぶ
        private void buttonImage_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Filter = "Image|*.png;*.jpg;*.jpeg;*.bmp;*.gif";
            if (dialog.ShowDialog(this) != true)
            {
                return;
            }
            byte[] data = File.ReadAllBytes(dialog.FileName);
            using (MemoryStream ms = new MemoryStream())
            {
                // leaveOpen keeps ms usable; the compressed data is complete only once the
                // DeflateStream is disposed, so ToArray must come after this block.
                using (DeflateStream deflate = new DeflateStream(ms, CompressionMode.Compress, true))
                {
                    deflate.Write(data, 0, data.Length);
                }
                PaintImage = Convert.ToBase64String(ms.ToArray());
            }
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            // OnLoad reads the whole stream during EndInit, so the image doesn't need the stream
            // later. The preview uses the raw bytes, not the compressed ones.
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.StreamSource = new MemoryStream(data);
            image.EndInit();
            ProductImage.Source = image;
        }

        private void buttonOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
