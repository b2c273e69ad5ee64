/*
 * Registers one system-wide hot key against a hidden window handle and raises HotKeyPush when
 * Windows reports it. The constructor creates the handle before registering. WndProc passes every
 * message to the base first and then filters WM_HOTKEY by the stored id. Dispose unregisters the
 * key and destroys the handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace caDiy3D
{
    /// <summary>
    /// ホットキー(RegisterHotKey)の監視。押されると HotKeyPush を発生する。
    /// </summary>
    public class HotKeyMonitoring : NativeWindow, IDisposable
    {
        private const int WM_HOTKEY = 0x0312;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        /// <summary>
        /// Id given to RegisterHotKey; WndProc matches the message's WParam against it.
        /// </summary>
        private readonly int m_ID;

        public event EventHandler HotKeyPush;

        public HotKeyMonitoring(MOD_KEY modKey, Keys key, int id)
        {
            m_ID = id;
            // メッセージを受けるだけの非表示ウィンドウ
            CreateHandle(new CreateParams());
            // Needs the handle made by CreateHandle just above, so these two steps keep this
            // order.
            RegisterHotKey(this.Handle, m_ID, (int)modKey, (int)key);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_HOTKEY && (int)m.WParam == m_ID)
            {
                HotKeyPush?.Invoke(this, EventArgs.Empty);
            }
        }

        public void Dispose()
        {
            // Handle reads zero after DestroyHandle, so a second Dispose call does nothing.
            if (this.Handle != IntPtr.Zero)
            {
                UnregisterHotKey(this.Handle, m_ID);
                DestroyHandle();
            }
        }
    }
}
