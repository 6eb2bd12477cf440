/*
 * Sends and receives short UTF-8 UDP datagrams. An instance binds a port and, on a background
 * thread, passes each datagram's text to its callback until Release. The static sender broadcasts
 * to a configurable address on the fixed scan port. Failures in the receive loop and in the sender
 * are written to the log instead of thrown.
 */
using System;
using System.Configuration;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ServiceClass
{
    /// <summary>
    /// Server의 IP를 알리는 UDP 메세지: 받는 쪽은 별도 쓰레드에서 포트를 열어 두고 Callback으로 넘긴다.
    /// </summary>
    public class AutoScan
    {
        public delegate void D_Callback(string str);

        public const int m_nScanPort = 16001;

        D_Callback m_Callback;
        int m_nPort;
        /// <summary>
        /// Release replaces this with null; the receive loop compares it with the client it started
        /// with to know when to stop.
        /// </summary>
        volatile UdpClient m_udp = null;

        public AutoScan(D_Callback callback, int nPort)
        {
            m_Callback = callback;
            m_nPort = nPort;
        }

        public void StartUDPThread()
        {
            // Binding happens on the caller's thread, so a port already in use throws here.
            m_udp = new UdpClient(new IPEndPoint(IPAddress.Any, m_nPort));

            Thread th = new Thread(ReceiveThread);
            th.IsBackground = true;
            th.Start();
        }

        /// <summary>
        /// 두 번 불려도 된다.
        /// </summary>
        public void Release()
        {
            UdpClient udp = m_udp;
            m_udp = null;
            if (udp != null)
                udp.Close();
        }

        void ReceiveThread()
        {
            UdpClient udp = m_udp;
            while (m_udp == udp)
            {
                try
                {
                    IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                    byte[] bytes = udp.Receive(ref remote);
                    // The callback runs on the receive thread; the next datagram is read only
                    // after it returns.
                    m_Callback(Encoding.UTF8.GetString(bytes));
                }
                catch (Exception ex)
                {
                    // After Release, Close makes Receive throw; that expected exception is not
                    // logged.
                    if (m_udp == udp)
                        SystemControl.WriteLog("UDP " + m_nPort + " " + ex.Message);
                }
            }
        }

        /// <summary>
        /// 설정(ScanAddress, 기본 255.255.255.255)의 주소로 16001 포트에 보낸다. 실패는 로그에 남긴다.
        /// </summary>
        public static void SendUDPMessage(string strMsg)
        {
            string strAddress = ConfigurationManager.AppSettings["ScanAddress"];
            if (String.IsNullOrEmpty(strAddress))
                strAddress = "255.255.255.255";

            try
            {
                using (UdpClient udp = new UdpClient())
                {
                    udp.EnableBroadcast = true;
                    byte[] bytes = Encoding.UTF8.GetBytes(strMsg);
                    udp.Send(bytes, bytes.Length, new IPEndPoint(IPAddress.Parse(strAddress), m_nScanPort));
                }
            }
            catch (Exception ex)
            {
                SystemControl.WriteLog("Scan " + strAddress + " " + ex.Message);
            }
        }
    }
}
