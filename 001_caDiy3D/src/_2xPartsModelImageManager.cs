/*
 * Keeps a part's thumbnail as Base64 text of a deflate-compressed PNG and turns it back into a
 * frozen WPF image. One constructor fills the text from an image file; the other leaves it empty,
 * and empty text yields a default picture chosen by the item type. SaveCapturedImage writes a
 * capture to a temporary PNG whose path can then be passed to the file constructor.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace caDiy3D
{
    /// <summary>
    /// パーツのサムネイル画像。規格ファイルには PNG を deflate 圧縮して Base64 にした文字列(ImageBase64)で持つ
    /// </summary>
    public class _2xPartsModelImageManager
    {
        private const string CAPTURED_IMAGE_FILE = "parts_capture";
        /// <summary>
        /// Only used to pick the default picture when the data is empty.
        /// </summary>
        private ModelListItemType m_Type;

        public string CompressedBase64Data { get; set; }

        public _2xPartsModelImageManager(ModelListItemType type)
        {
            m_Type = type;
            CompressedBase64Data = "";
        }

        /// <summary>
        /// 画像ファイルを読み込んでサムネイルデータにする。ファイルが無ければデータは空
        /// </summary>
        public _2xPartsModelImageManager(string imagePath, ModelListItemType type) : this(type)
        {
            if (String.IsNullOrEmpty(imagePath) || !File.Exists(imagePath))
                return;

            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(imagePath))
            using (MemoryStream png = new MemoryStream())
            {
                // Whatever format the file holds is re-encoded as PNG before compression.
                bmp.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                MemoryStream zipMemory = new MemoryStream();
                // leaveOpen true keeps zipMemory readable after the deflate stream is disposed;
                // disposing writes the final compressed block, so ToArray must come after this
                // block.
                using (DeflateStream zipStream = new DeflateStream(zipMemory, CompressionMode.Compress, true))
                {
                    png.Position = 0;
                    png.CopyTo(zipStream);
                }
                CompressedBase64Data = Convert.ToBase64String(zipMemory.ToArray());
            }
        }

        public ImageSource GetImageSource()
        {
            return GetImageSourceFromBase64(CompressedBase64Data, m_Type);
        }

        /// <summary>
        /// 空なら種類ごとの既定画像。Base64 や圧縮データが壊れていれば例外
        /// </summary>
        public static ImageSource GetImageSourceFromBase64(string base64Data, ModelListItemType type)
        {
            if (String.IsNullOrEmpty(base64Data))
                return DefaultImageSource(type);

            MemoryStream image = new MemoryStream();
            using (DeflateStream defStream = new DeflateStream(new MemoryStream(Convert.FromBase64String(base64Data)), CompressionMode.Decompress))
            {
                defStream.CopyTo(image);
            }
            image.Position = 0;
            BitmapImage bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            // OnLoad decodes the whole stream during EndInit, so the image no longer needs the
            // stream; Freeze then makes it read-only and usable from any thread.
            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
            bitmapImage.StreamSource = image;
            bitmapImage.EndInit();
            bitmapImage.Freeze();
            return bitmapImage;
        }

        public static ImageSource DefaultImageSource(ModelListItemType type)
        {
            string fileName = "NoImage.png";
            if (type == ModelListItemType.eTypePolygon || type == ModelListItemType.eTypePolygonInport)
            {
                fileName = "inport_model.png";
            }
            return new BitmapImage(new Uri("pack://application:,,,/Image/" + fileName));
        }

        /// <summary>
        /// 撮影した画像を一時フォルダへ PNG で保存し、そのパスを返す(読み込み後は呼び出し側で削除)
        /// </summary>
        public static string SaveCapturedImage(System.Drawing.Bitmap bmp)
        {
            // The process id keeps concurrent instances from writing the same file; repeated calls
            // in one process overwrite it.
            string path = Path.Combine(_2xUtility.TempPath, CAPTURED_IMAGE_FILE + "_" + Process.GetCurrentProcess().Id.ToString() + ".png");
            bmp.Save(path, System.Drawing.Imaging.ImageFormat.Png);
            return path;
        }
    }
}
