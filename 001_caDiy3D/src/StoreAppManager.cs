/*
 * Starts a packaged app by its app user model ID through the Windows COM activation manager,
 * raising an exception when activation fails.
 */
using System;
using System.Runtime.InteropServices;

namespace caDiy3D
{
    /// <summary>
    /// ストアアプリの起動(IApplicationActivationManager)
    /// </summary>
    public class StoreAppManager
    {
        [ComImport, Guid("2e941141-7f97-4756-ba1d-9decde894a3d"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        private interface IApplicationActivationManager
        {
            [PreserveSig]
            int ActivateApplication([MarshalAs(UnmanagedType.LPWStr)] string appUserModelId, [MarshalAs(UnmanagedType.LPWStr)] string arguments, int options, out uint processId);
        }

        [ComImport, Guid("45BA127D-10A8-46EA-8AB7-56EA9078943C")]
        private class ApplicationActivationManager
        {
        }

        /// <summary>
        /// アプリユーザーモデルID(「パッケージファミリー名!App」)で起動する。失敗時は例外。
        /// </summary>
        public void AppOpen(string appUserModelId)
        {
            // Creating the ComImport class makes the COM object, and the cast queries it for the
            // interface.
            var manager = (IApplicationActivationManager)new ApplicationActivationManager();
            uint pid;
            // PreserveSig hands back the raw HRESULT, which ThrowExceptionForHR turns into an
            // exception only on failure; no arguments are passed and the returned process ID is
            // unused.
            Marshal.ThrowExceptionForHR(manager.ActivateApplication(appUserModelId, null, 0, out pid));
        }
    }
}
