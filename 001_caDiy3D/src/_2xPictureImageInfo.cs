/*
 * Holds one image's Base64 data with its ID for saving in a scene; equality and hash go by the
 * data alone, so pictures sharing an image compare equal.
 */
namespace caDiy3D
{
    /// <summary>
    /// シーンファイルに一度だけ保存する画像データ。同じ画像のピクチャは ImageBase64ID で共有する。
    /// </summary>
    public class _2xPictureImageInfo
    {
        public int ImageBase64ID { get; set; }
        public string ImageBase64 { get; set; }

        public _2xPictureImageInfo()
        {
            ImageBase64 = "";
        }

        public _2xPictureImageInfo(_2xPicture picture)
        {
            ImageBase64ID = picture.ImageBase64ID;
            // A null image becomes empty so Equals and GetHashCode can still compare it.
            ImageBase64 = picture.ImageBase64 ?? "";
        }

        // 同じ画像データなら同一とみなす（ID は比較しない）
        public override bool Equals(object obj)
        {
            _2xPictureImageInfo info = obj as _2xPictureImageInfo;
            return info != null && info.ImageBase64 == ImageBase64;
        }

        public override int GetHashCode()
        {
            return ImageBase64.GetHashCode();
        }
    }
}
