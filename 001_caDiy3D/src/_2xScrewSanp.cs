/*
 * Holds a screw preview: the caller assigns PreviewScrew and sets PreviewVisible, and DrawPreview
 * passes the draw rate to that screw and draws it for the camera. Draw is empty, so this snap
 * shows no screen-space marker.
 */
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System.Drawing.Imaging;
using System.Windows;

namespace caDiy3D
{
    class _2xScrewSanp : _2xSnap
    {
        /// <summary>
        /// Visible the preview of Screw.
        /// </summary>
        private bool m_PreviewVisible;

        /// <summary>
        /// The Screw.
        /// </summary>
        private _2xScrew m_PreviewScrew;

        /// <summary>
        /// Visible the preview of Screw.
        /// </summary>
        public bool PreviewVisible { get { return m_PreviewVisible; } set { m_PreviewVisible = value; } }

        /// <summary>
        /// The Screw.
        /// </summary>
        public _2xScrew PreviewScrew { get { return m_PreviewScrew; } set { m_PreviewScrew = value; } }

        public _2xScrewSanp()
        {
            m_PreviewVisible = false;
            m_PreviewScrew = null;
        }

        public void Initial()
        {
            m_PreviewVisible = false;

            // Initial hides the preview and releases the screw's GL resources before dropping it,
            // so a new PreviewScrew is needed before PreviewVisible is set true again.
            if (m_PreviewScrew != null)
            {
                m_PreviewScrew.FinalizeGL();
                m_PreviewScrew = null;
            }
        }
        public override void Draw(int width, int height) { }

        public void DrawPreview(_2xCamera camera, float drawRate)
        {
            // Initialize runs on any preview call made while the base flag m_initial is false.
            if (m_initial == false)
            {
                Initialize();
            }
            if (m_PreviewVisible == false)
            {
                return;
            }
            m_PreviewScrew.DimensionDrawRate = drawRate;
            m_PreviewScrew.PreviewDraw(camera);
        }
    }
}
