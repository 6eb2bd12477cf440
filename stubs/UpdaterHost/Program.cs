// Stand-in for the client program that embeds the Updater dialog (another program, not in this
// repository): it shows the form in a plain window, keeps its settings in the registry and answers
// the Distributor on TCP 7995, 7997 and 9782. Not part of the product.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Microsoft.Win32;

using ServiceClass;
using ServiceClass.Updater;
using CommonLib;

namespace UpdaterHost
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new HostForm());
        }
    }

    class HostForm : Form
    {
        global::Updater.Updater m_updater = new global::Updater.Updater();
        TCPConnection m_tcpStartUpdate;
        TCPConnection m_tcpFileInfo;
        object m_lockObj = new object();
        string m_strServerIP = null;
        List<string> m_lstRequested = new List<string>();

        public HostForm()
        {
            Text = "UpdaterHost";
            m_updater.TopLevel = false;
            m_updater.Dock = DockStyle.Fill;
            ClientSize = m_updater.Size;
            Controls.Add(m_updater);
            m_updater.Show();
            m_updater.SetLanguage(LANGUAGE_TYPE.UNKNOWN);
            m_updater.RegisterRequestFunc(Request);

            m_tcpStartUpdate = new TCPConnection(ControlTCPMsg, 7995);
            m_tcpStartUpdate.StartTCPThread();
            m_tcpFileInfo = new TCPConnection(ControlTCPMsg, 7997);
            m_tcpFileInfo.StartTCPThread();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            m_updater.RegisterCallBackFunc(ChangeUI);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            m_updater.Release();
            m_tcpStartUpdate.Release();
            m_tcpFileInfo.Release();
            base.OnFormClosing(e);
        }

        //Updater가 목록을 다시 만든 뒤에 저장하도록 미룬다.
        void ChangeUI(bool value)
        {
            BeginInvoke(new MethodInvoker(SaveValues));
        }

        void SaveValues()
        {
            global::Updater.Updater.UpdaterValues values = m_updater.GetValues();
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(CommUtil.GetRegKeyPath(SystemControl.m_strUpdaterSection)))
            {
                key.SetValue("AutoUpdate", values.m_strAutoUpdate);
                key.SetValue("AutoUpdateDate", values.m_strAutoUpdateDate);
                key.SetValue("UpdateTime", values.m_strUpdateTime);
                key.SetValue("UpdateWeek", values.m_strUpdateWeek);
                key.SetValue("CheckInterval", values.m_strCheckInterval);
                key.SetValue("AutoUpdateList", m_updater.m_lstAutoUpdate.ToArray(), RegistryValueKind.MultiString);
            }
        }

        void Request(int cmd, List<string> lstName)
        {
            if (cmd == 0)
            {
                lock (m_lockObj)
                    m_strServerIP = lstName[0];

                string strInfo = UpdaterApplication.m_strSendInfoMsg;
                foreach (ApplicationUpdateInfo info in SystemControl.GetInstalledUpdater())
                    strInfo += "#" + info.GetModelName + ":" + info.GetDisplayVersion();
                TCPConnection.SendTCPMessage(lstName[0], 7043, strInfo);
            }
            else if (cmd == 1)
            {
                RequestPatch(lstName);
            }
        }

        void RequestPatch(List<string> lstName)
        {
            string strServerIP;
            lock (m_lockObj)
            {
                strServerIP = m_strServerIP;
                m_lstRequested = new List<string>(lstName);
            }

            if (strServerIP == null)
            {
                Report(UPDATER_RES_CODE.NETWORK_ERROR, "");
                return;
            }
            TCPConnection.SendTCPMessage(strServerIP, 7043, UpdaterApplication.m_strSendPathFileInfo);
        }

        void ControlTCPMsg(string str, Socket hClientSocket)
        {
            if (str.IndexOf(UpdaterApplication.m_strStartUpdateMsg) >= 0)
            {
                List<string> lst = new List<string>();
                foreach (ApplicationUpdateInfo info in SystemControl.GetInstalledUpdater())
                    lst.Add(info.GetModelName);
                RequestPatch(lst);
            }
            else if (str.IndexOf(UpdaterApplication.m_strSendPathFileInfo) >= 0)
            {
                //"#파일명#길이"
                string[] arrData = str.Replace(UpdaterApplication.m_strSendPathFileInfo, "").Trim().Split('#');
                ReceiveFile(Path.GetFileName(arrData[1]), Int64.Parse(arrData[2]));
            }
        }

        void ReceiveFile(string strName, long nLength)
        {
            string strServerIP;
            lock (m_lockObj)
                strServerIP = m_strServerIP;

            string strDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Patch");
            Directory.CreateDirectory(strDir);
            long nRecv = 0;

            TcpListener listener = new TcpListener(IPAddress.Any, 9782);
            listener.Start();
            try
            {
                TCPConnection.SendTCPMessage(strServerIP, 7043, UpdaterApplication.m_strSendPathFileNow);
                if (listener.Server.Poll(30 * 1000 * 1000, SelectMode.SelectRead))
                {
                    using (Socket hSocket = listener.AcceptSocket())
                    using (FileStream stream = File.Create(Path.Combine(strDir, strName)))
                    {
                        hSocket.ReceiveTimeout = 30 * 1000;
                        byte[] bytes = new byte[16384];
                        int nRead;
                        while (nRecv < nLength && (nRead = hSocket.Receive(bytes, (int)Math.Min(bytes.Length, nLength - nRecv), SocketFlags.None)) > 0)
                        {
                            stream.Write(bytes, 0, nRead);
                            nRecv += nRead;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                SystemControl.WriteLog("Patch " + strName + " " + ex.Message);
            }
            finally
            {
                listener.Stop();
            }

            string strResult;
            if (nRecv == nLength)
                strResult = Report(UPDATER_RES_CODE.UPDATE_COMPLETE, strName + " 수신 완료");
            else
                strResult = Report(UPDATER_RES_CODE.ERR_RECV_FILE, "");
            TCPConnection.SendTCPMessage(strServerIP, 7043, UpdaterApplication.m_strUpdaterMessage + "#" + strResult);
        }

        //요청된 모델마다 결과를 표시하고 그 글을 돌려준다.
        string Report(UPDATER_RES_CODE nCode, string strMsg)
        {
            List<string> lst;
            lock (m_lockObj)
                lst = m_lstRequested;

            foreach (string strModel in lst)
            {
                UpdaterMsgObject obj = new UpdaterMsgObject();
                obj.m_nCode = nCode;
                obj.m_strAppName = strModel;
                obj.m_lstMsg.Add(strMsg);
                m_updater.ControlDatagrdiview(obj);
            }
            return nCode == UPDATER_RES_CODE.UPDATE_COMPLETE ? strMsg : global::Updater.UpdaterLanguage.ConvertResCode(nCode);
        }
    }
}
