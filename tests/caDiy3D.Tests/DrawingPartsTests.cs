/*
 * Checks that a picture whose image path names no file keeps its embedded base64 image, by calling
 * the private LoadImage through reflection.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using Xunit;

namespace caDiy3D.Tests
{
    public class DrawingPartsTests
    {
        [Fact]
        public void PictureKeepsItsSavedImageWhenTheOriginalFileIsGone()
        {
            string base64;
            using (Bitmap bmp = new Bitmap(4, 2))
            using (MemoryStream ms = new MemoryStream())
            {
                bmp.Save(ms, ImageFormat.Png);
                base64 = Convert.ToBase64String(ms.ToArray());
            }
            // 図面から読んだ画像。元のファイルはこの PC に無い
            _2xPicture picture = new _2xPicture();
            // A fresh GUID name in the temp folder, so no file is there.
            picture.ImagePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            picture.ImageBase64 = base64;

            typeof(_2xPicture).GetMethod("LoadImage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(picture, null);

            Assert.Equal(base64, picture.ImageBase64);
            // Height over width of the saved 4 x 2 bitmap: 2 / 4 = 0.5.
            Assert.Equal(0.5f, picture.AspectRatio);
        }
    }
}
