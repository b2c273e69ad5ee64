/*
 * Holds a comment preview for the snap layer: the caller assigns PreviewComment and sets
 * PreviewVisible, and each DrawPreview call passes the draw rate and camera to that comment.
 * Initial hides the preview and releases its GL resources, and Draw is empty, so this snap draws
 * nothing in screen space.
 */
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System.Drawing.Imaging;
using System.Windows;

namespace caDiy3D
{
    class _2xCommentSnap : _2xSnap
    {
        /// <summary>
        /// Visible the preview of Comment.
        /// </summary>
        private bool m_PreviewVisible;

        /// <summary>
        /// The Comment.
        /// </summary>
        private _2xComment m_PreviewComment;

        /// <summary>
        /// Visible the preview of Comment.
        /// </summary>
        public bool PreviewVisible { get { return m_PreviewVisible; } set { m_PreviewVisible = value; } }

        /// <summary>
        /// The Comment.
        /// </summary>
        public _2xComment PreviewComment { get { return m_PreviewComment; } set { m_PreviewComment = value; } }

        public _2xCommentSnap()
        {
            m_PreviewVisible = false;
            m_PreviewComment = null;
        }

        public void Initial()
        {
            m_PreviewVisible = false;

            // The old comment's GL resources are released before it is dropped, so a new
            // PreviewComment must be assigned before PreviewVisible is set true again.
            if (m_PreviewComment != null)
            {
                m_PreviewComment.FinalizeGL();
                m_PreviewComment = null;
            }
        }
        public override void Draw(int width, int height) { }

        public void DrawPreview(_2xCamera camera, float drawRate)
        {
            // Initialize runs on any preview call made while the base flag m_initial is false,
            // even though Draw here is empty.
            if (m_initial == false)
            {
                Initialize();
            }
            if (m_PreviewVisible == false)
            {
                return;
            }
            m_PreviewComment.DimensionDrawRate = drawRate;
            m_PreviewComment.PreviewDraw(camera);
        }
    }
}
