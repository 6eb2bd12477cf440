/*
 * Runs a TCP listener on a background thread that accepts one connection at a time and reads it
 * until the sender shuts down. It then hands the UTF-8 text and the socket to the callback before
 * closing the socket. The static sender connects, writes a message and half-closes, which is what
 * lets that reader finish.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ServiceClass
{
    /// <summary>
    /// TCP 포트를 별도 쓰레드에서 열어 두고, 접속마다 보낸 쪽이 닫을 때까지 받은 글(UTF-8)을
    /// 접속된 Socket과 함께 Callback으로 넘긴다.
    /// </summary>
    public class TCPConnection
    {
        public delegate void D_Callback(string str, Socket hClientSocket);

        D_Callback m_Callback;
        int m_nPort;
        TcpListener m_listener = null;
        /// <summary>
        /// Cleared by Release before the listener stops, so the exception from the interrupted
        /// accept is recognised and not logged.
        /// </summary>
        volatile bool m_bRun = false;

        public TCPConnection(D_Callback callback, int nPort)
        {
            m_Callback = callback;
            m_nPort = nPort;
        }

        public void StartTCPThread()
        {
            m_listener = new TcpListener(IPAddress.Any, m_nPort);
            // The listener starts on the caller's thread, so a port in use throws here rather than
            // in the background.
            m_listener.Start();
            m_bRun = true;

            Thread th = new Thread(ListenThread);
            th.IsBackground = true;
            th.Start();
        }

        /// <summary>
        /// 리스너만 닫는다. UI 쓰레드의 Invoke 안에 있을 수 있으므로 쓰레드를 기다리지 않는다.
        /// </summary>
        public void Release()
        {
            m_bRun = false;
            if (m_listener != null)
                m_listener.Stop();
        }

        void ListenThread()
        {
            while (m_bRun)
            {
                Socket hClient = null;
                try
                {
                    hClient = m_listener.AcceptSocket();
                    // The callback runs on this thread, so a slow callback delays the next accept.
                    m_Callback(ReadAll(hClient), hClient);
                }
                catch (Exception ex)
                {
                    if (m_bRun)
                        SystemControl.WriteLog("TCP " + m_nPort + " " + ex.Message);
                }
                finally
                {
                    // The socket is closed once the callback returns, so a callback must not keep
                    // it.
                    if (hClient != null)
                        hClient.Close();
                }
            }
        }

        static string ReadAll(Socket hClient)
        {
            MemoryStream ms = new MemoryStream();
            byte[] buffer = new byte[4096];
            int nRead;
            // Receive returns 0 only when the peer shuts down sending, so a sender that never does
            // blocks this thread.
            while ((nRead = hClient.Receive(buffer)) > 0)
                ms.Write(buffer, 0, nRead);
            return Encoding.UTF8.GetString(ms.ToArray());
        }

        /// <summary>
        /// 접속하여 글을 보내고 닫는다. 실패는 로그에 남긴다.
        /// </summary>
        public static void SendTCPMessage(string strIP, int nPort, string strMsg)
        {
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    client.Connect(IPAddress.Parse(strIP), nPort);
                    byte[] bytes = Encoding.UTF8.GetBytes(strMsg);
                    client.GetStream().Write(bytes, 0, bytes.Length);
                    client.Client.Shutdown(SocketShutdown.Send);
                }
            }
            catch (Exception ex)
            {
                SystemControl.WriteLog("Send " + strIP + ":" + nPort + " " + ex.Message);
            }
        }
    }
}
