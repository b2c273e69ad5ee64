/*
 * Shows a busy window while a shape operation runs, and stops that operation through the shared
 * `Net3dBool.global.cancel` flag. The flag is set by the Cancel button or by a one-shot timeout
 * timer. Opening the window clears the flag and starts the timer. Closing it stops the timer and
 * clears the flag again.
 */
using System;
using System.Windows;

namespace caDiy3D
{
    /// <summary>
    /// 処理中表示。キャンセル・時間切れで形状加工(Net3dBool)を中止させる。
    /// </summary>
    public partial class ProgressWindow
    {
        /// <summary>形状加工を打ち切るまでの時間</summary>
        private const int TIMEOUT_MILLISECONDS = 180000;

        /// <summary>
        /// One-shot timer created in the constructor and disposed in `Window_Closed`, so every
        /// window instance owns exactly one.
        /// </summary>
        private System.Threading.Timer m_TimeoutTimer;

        /// <summary>時間切れで中止したとき true</summary>
        public bool IsTimeout { get; private set; }

        public ProgressWindow()
        {
            InitializeComponent();
            this.Title = Properties.Resources.ProgressWindow_Title;
            textBlock1.Content = Properties.Resources.ProgressWindowtextBlock1;
            buttonCancel.Content = Properties.Resources.ProgressWindowbuttonCancel;

            // 処理はUIスレッドで動くため、別スレッドのタイマーで中止フラグを立てる
            Net3dBool.global.cancel = false;
            // The due time is 180000 ms (three minutes) and the period is `Timeout.Infinite`, so
            // the callback runs at most once, on a thread-pool thread.
            m_TimeoutTimer = new System.Threading.Timer(delegate
            {
                // Set before the flag so a reader that sees the cancel can tell a timeout from a
                // user cancel.
                IsTimeout = true;
                Net3dBool.global.cancel = true;
            }, null, TIMEOUT_MILLISECONDS, System.Threading.Timeout.Infinite);
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            Net3dBool.global.cancel = true;
        }

        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // Disposing stops a timer that has not fired yet, so a late timeout cannot cancel a
            // later operation.
            m_TimeoutTimer.Dispose();
            // 中止の指示は次の形状加工に持ち越さない
            Net3dBool.global.cancel = false;
        }
    }
}
