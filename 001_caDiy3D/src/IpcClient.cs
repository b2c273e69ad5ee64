/*
 * Connects to a remote message object over a Windows IPC channel. IpcClient registers a client
 * channel, then gets a proxy for IpcRemoteMessage at the address built from IpcConstants. Callers
 * read or set Text through RemoteMessage.
 */
using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;

namespace caDiy3D
{
    class IpcClient
    {
        public IpcRemoteMessage RemoteMessage;

        public IpcClient()
        {
            // 클라이언트 채널 생성
            ChannelServices.RegisterChannel(new IpcClientChannel(), true);
            // 원격 객체의 Activator 생성 (주소는 IpcConstants로 부터 가져오기)
            RemoteMessage = Activator.GetObject(typeof(IpcRemoteMessage),
                "ipc://" + IpcConstants.GetChannel() + "/" + IpcConstants.GetUri()) as IpcRemoteMessage;
        }
    }

    public class IpcRemoteMessage : MarshalByRefObject
    {
        public string Text { get; set; }

        public override object InitializeLifetimeService()
        {
            // Returning null gives the remoted object an unlimited lease, so it is not collected
            // after the default lifetime expires.
            return null;
        }

        public IpcRemoteMessage()
        {
            Text = "";
        }
    }
}
