/*
 * Publishes an IpcRemoteMessage object over a .NET Remoting IPC channel so that other processes
 * can reach the running application at a fixed URI.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

namespace caDiy3D {
    /// <summary>
    /// IPC関連の定数処理をまとめたクラス。
    /// </summary>
    static class IpcConstants {
        /// <summary>
        /// Channelの名称を取得するメソッド。
        /// </summary>
        /// <returns></returns>
        public static String GetChannel() {
            var name = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
            var id = Process.GetCurrentProcess().Id;
            // E.g. an executable "app.exe" running as process 1234 gives "app_1234", so each
            // process gets its own channel and a client needs the process id to reach it.
            return name + "_" + id;
        }
        /// <summary>
        /// URI(Universal Resource Identifier)を取得するメソッド。
        /// </summary>
        /// <returns></returns>
        public static String GetUri() {
            return "FileOpen";
        }
    }
    /// <summary>
    /// 起動済みアプリケーション側を実装するServer。
    /// </summary>
    class IpcServer {
        public IpcRemoteMessage RemoteMessage;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public IpcServer() {
            ChannelServices.RegisterChannel(new IpcServerChannel(IpcConstants.GetChannel()), true);
            this.RemoteMessage = new IpcRemoteMessage();
            // Marshal publishes this very instance, so calls from clients reach the object held in
            // RemoteMessage.
            RemotingServices.Marshal(this.RemoteMessage, IpcConstants.GetUri(), typeof(IpcRemoteMessage));
        }
    }
}
