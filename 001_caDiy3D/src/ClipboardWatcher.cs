/*
 * Joins the Windows clipboard viewer chain through an existing window's handle and raises
 * DrawClipboard whenever the clipboard changes. It keeps the handle of the next viewer, passes
 * each clipboard message on to it and repairs that link when a window leaves the chain. Dispose
 * takes this window out of the chain and hands the handle back.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace caDiy3D
{
    /// <summary>
    /// クリップボードビューアーチェーンに加わり、クリップボードの内容が変わるたびに DrawClipboard を通知する
    /// </summary>
    public class ClipboardWatcher : NativeWindow, IDisposable
    {
        private const int WM_DRAWCLIPBOARD = 0x0308;
        private const int WM_CHANGECBCHAIN = 0x030D;

        [DllImport("user32.dll")]
        private static extern IntPtr SetClipboardViewer(IntPtr hWndNewViewer);
        [DllImport("user32.dll")]
        private static extern bool ChangeClipboardChain(IntPtr hWndRemove, IntPtr hWndNewNext);
        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        private IntPtr m_NextHandle;

        public event EventHandler DrawClipboard;

        public ClipboardWatcher(IntPtr handle)
        {
            // 親ウィンドウのメッセージを横取りしてチェーンに登録する
            AssignHandle(handle);
            // SetClipboardViewer returns the next window in the chain, which is zero when this is
            // the first viewer.
            m_NextHandle = SetClipboardViewer(this.Handle);
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_DRAWCLIPBOARD:
                    DrawClipboard?.Invoke(this, EventArgs.Empty);
                    // 次のビューアーにも渡す
                    SendMessage(m_NextHandle, m.Msg, m.WParam, m.LParam);
                    break;
                case WM_CHANGECBCHAIN:
                    // 外れるウィンドウが次のビューアーなら、その次につなぎ直す
                    if (m.WParam == m_NextHandle)
                    {
                        m_NextHandle = m.LParam;
                    }
                    else
                    {
                        SendMessage(m_NextHandle, m.Msg, m.WParam, m.LParam);
                    }
                    break;
            }
            // Every message, handled or not, still goes on to the window's own procedure.
            base.WndProc(ref m);
        }

        public void Dispose()
        {
            if (this.Handle != IntPtr.Zero)
            {
                ChangeClipboardChain(this.Handle, m_NextHandle);
                // After ReleaseHandle, Handle is zero, so a second Dispose does nothing.
                ReleaseHandle();
            }
        }
    }
}
