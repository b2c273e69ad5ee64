/*
 * Holds a picture preview: the caller assigns PreviewPicture and sets PreviewVisible, and
 * DrawPreview then draws that picture for the given camera, with no draw rate. Draw is empty, so
 * this snap has no screen-space marker.
 */
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System.Drawing.Imaging;
using System.Windows;

namespace caDiy3D
{
    class _2xPictureSnap : _2xSnap
    {
        /// <summary>
        /// Visible the preview of Picture.
        /// </summary>
        private bool m_PreviewVisible;

        /// <summary>
        /// The Picture.
        /// </summary>
        private _2xPicture m_PreviewPicture;

        /// <summary>
        /// Visible the preview of Picture.
        /// </summary>
        public bool PreviewVisible { get { return m_PreviewVisible; } set { m_PreviewVisible = value; } }

        /// <summary>
        /// The Picture.
        /// </summary>
        public _2xPicture PreviewPicture { get { return m_PreviewPicture; } set { m_PreviewPicture = value; } }

        public _2xPictureSnap()
        {
            m_PreviewVisible = false;
            m_PreviewPicture = null;
        }

        public void Initial()
        {
            m_PreviewVisible = false;

            // Initial hides the preview and releases the picture's GL resources before dropping
            // it, so a new PreviewPicture must be set before PreviewVisible is turned on again.
            if (m_PreviewPicture != null)
            {
                m_PreviewPicture.FinalizeGL();
                m_PreviewPicture = null;
            }
        }
        public override void Draw(int width, int height) { }

        public void DrawPreview(_2xCamera camera)
        {
            if (m_initial == false)
            {
                Initialize();
            }
            // Returning here means a null PreviewPicture is never drawn while the preview is
            // hidden.
            if (m_PreviewVisible == false)
            {
                return;
            }
            m_PreviewPicture.PreviewDraw(camera);
        }
    }
}
