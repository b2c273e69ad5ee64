// Stand-in for OpenTK.GLControl (no package for OpenTK 2.0.0 here): a WinForms control that draws with OpenGL
// through OpenTK's GraphicsContext. Load is raised by UserControl once the handle, and so the context, exists.
using System;
using System.Windows.Forms;
using OpenTK.Graphics;
using OpenTK.Platform;

namespace OpenTK
{
    public class GLControl : UserControl
    {
        readonly GraphicsMode m_Mode;
        IWindowInfo m_WindowInfo;
        GraphicsContext m_Context;

        public GLControl(GraphicsMode mode)
        {
            m_Mode = mode;
            // OpenGL paints every pixel: no background erase, no WinForms double buffer.
            SetStyle(ControlStyles.Opaque | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            DoubleBuffered = false;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            Toolkit.Init();
            m_WindowInfo = Utilities.CreateWindowsWindowInfo(Handle);
            m_Context = new GraphicsContext(m_Mode, m_WindowInfo);
            m_Context.MakeCurrent(m_WindowInfo);
            m_Context.LoadAll();
            base.OnHandleCreated(e);
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (m_Context != null) { m_Context.Dispose(); m_Context = null; }
            if (m_WindowInfo != null) { m_WindowInfo.Dispose(); m_WindowInfo = null; }
            base.OnHandleDestroyed(e);
        }

        // The context follows the control's size.
        protected override void OnResize(EventArgs e)
        {
            if (m_Context != null) m_Context.Update(m_WindowInfo);
            base.OnResize(e);
        }

        public void MakeCurrent()
        {
            if (m_Context == null) throw new InvalidOperationException("The GL context exists only once the control has a handle.");
            m_Context.MakeCurrent(m_WindowInfo);
        }

        public void SwapBuffers()
        {
            if (m_Context == null) throw new InvalidOperationException("The GL context exists only once the control has a handle.");
            m_Context.SwapBuffers();
        }
    }
}
